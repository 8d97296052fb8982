// Stand-in for X.Common's Result: a value or an error, with the HTTP status that goes with it.
using System.Net;

namespace Melrinix.X.Common.Core.Results;

public class Result<T>
{
    public T? Value { get; private init; }

    public Error? Error { get; private init; }

    public HttpStatusCode StatusCode { get; private init; }

    public static Result<T> Success(T value, HttpStatusCode statusCode = HttpStatusCode.OK)
        => new() { Value = value, StatusCode = statusCode };

    public static Result<T> Failure(Error error, HttpStatusCode statusCode)
        => new() { Error = error, StatusCode = statusCode };
}
