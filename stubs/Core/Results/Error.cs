// Stand-in for X.Common's Error: a code and a message.
namespace Melrinix.X.Common.Core.Results;

public record Error(string Code, string Message);
