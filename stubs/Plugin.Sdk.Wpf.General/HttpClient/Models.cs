// Stand-in for the maker's HTTP client: a request's options and its response.
namespace Clients.General.HttpClient.Models;

public class RequestOptions
{
	/// <summary>
	/// Joined to the client's BaseUrl with one slash.
	/// </summary>
	public string Path { get; set; }
	public HttpMethod Method { get; set; }
	public ContentType ContentType { get; set; }
	public object Body { get; set; }
}

public class Response<T>
{
	public bool IsSuccess { get; set; }
	/// <summary>
	/// The JSON body of a successful response; default otherwise.
	/// </summary>
	public T Body { get; set; }
}
