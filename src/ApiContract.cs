/*
 * Describes one HTTP call as a verb, a relative path that already carries any query string, and an
 * optional body, without sending it. Routes builds every contract through the internal factories.
 * The generic subclass adds the expected response type only as a type argument, and no member
 * reads it.
 */
using System.Net.Http;

namespace solneVik.Invoicing.Library
{
	public class ApiContract
	{
		public HttpMethod Method { get; protected set; }

		public string RelativePathWithQueryParams { get; protected set; }

		public object Body { get; protected set; }

		/// <summary>
		/// Protected so instances come from the factories; Get and Delete leave the body null.
		/// </summary>
		protected ApiContract(HttpMethod method, string relativePathWithQueryParams, object body = null)
		{
			Method = method;
			RelativePathWithQueryParams = relativePathWithQueryParams;
			Body = body;
		}

		internal static ApiContract Get(string relativePathWithQueryParams) => new ApiContract(HttpMethod.Get, relativePathWithQueryParams);

		internal static ApiContract Post(string relativePathWithQueryParams, object body) => new ApiContract(HttpMethod.Post, relativePathWithQueryParams, body);

		internal static ApiContract Put(string relativePathWithQueryParams, object body) => new ApiContract(HttpMethod.Put, relativePathWithQueryParams, body);

		internal static ApiContract Delete(string relativePathWithQueryParams) => new ApiContract(HttpMethod.Delete, relativePathWithQueryParams);
	}

	public class ApiContract<TResult> : ApiContract
	{
		protected ApiContract(HttpMethod method, string relativePathWithQueryParams, object body = null) : base(method, relativePathWithQueryParams, body)
		{
		}

		/// <summary>
		/// Lets a typed contract be used where a path string is wanted; converting a null contract
		/// throws NullReferenceException.
		/// </summary>
		public static implicit operator string(ApiContract<TResult> apiContract) => apiContract.RelativePathWithQueryParams;

		/// <summary>
		/// Hides the base factory with new, so the same call on the generic type returns
		/// ApiContract&lt;TResult&gt; instead of the untyped base.
		/// </summary>
		internal static new ApiContract<TResult> Get(string relativePathWithQueryParams) => new ApiContract<TResult>(HttpMethod.Get, relativePathWithQueryParams);

		internal static new ApiContract<TResult> Post(string relativePathWithQueryParams, object body) => new ApiContract<TResult>(HttpMethod.Post, relativePathWithQueryParams, body);

		internal static new ApiContract<TResult> Put(string relativePathWithQueryParams, object body) => new ApiContract<TResult>(HttpMethod.Put, relativePathWithQueryParams, body);

		internal static new ApiContract<TResult> Delete(string relativePathWithQueryParams) => new ApiContract<TResult>(HttpMethod.Delete, relativePathWithQueryParams);
	}
}
