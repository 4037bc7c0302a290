// Stand-in for BestHTTP: a request handed on to System.Net.Http.HttpClient. Send runs it to the
// end and then calls the callback, on the caller's thread.
using System;
using System.Net.Http;
using System.Text;

namespace BestHTTP
{
	public enum HTTPMethods
	{
		Get,
		Post,
	}

	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

	public class HTTPResponse
	{
		public int StatusCode { get; internal set; }
		public bool IsSuccess => StatusCode >= 200 && StatusCode < 300;
		public string DataAsText { get; internal set; }
	}

	public class HTTPRequest
	{
		static readonly HttpClient client = new HttpClient();

		readonly OnRequestFinishedDelegate callback;

		public Uri Uri { get; }
		public HTTPMethods MethodType { get; }
		public byte[] RawData { get; set; }
		public HTTPResponse Response { get; private set; }
		/// <summary>Why the request failed without a response; null when it got one.</summary>
		public Exception Exception { get; private set; }

		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
		{
			Uri = uri;
			MethodType = methodType;
			this.callback = callback;
		}

		public HTTPRequest Send()
		{
			try
			{
				var message = new HttpRequestMessage(MethodType == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, Uri);
				if (RawData != null)
				{
					message.Content = new ByteArrayContent(RawData);
				}
				using (HttpResponseMessage response = client.Send(message))
				{
					Response = new HTTPResponse
					{
						StatusCode = (int)response.StatusCode,
						DataAsText = response.Content.ReadAsStringAsync().Result,
					};
				}
			}
			catch (Exception e)
			{
				Exception = e;
			}
			callback?.Invoke(this, Response);
			return this;
		}
	}
}
