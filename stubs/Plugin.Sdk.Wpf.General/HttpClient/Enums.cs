// Stand-in for the maker's HTTP client: request content types and methods.
namespace Clients.General.HttpClient;

public enum ContentType
{
	Json
}

public enum HttpMethod
{
	Get,
	Post
}
