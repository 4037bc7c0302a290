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

	public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);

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
		/// <summary>Called as the body goes out, after each piece of it.</summary>
		public event OnUploadProgressDelegate OnUploadProgress;

		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
		{
			Uri = uri;
			MethodType = methodType;
			this.callback = callback;
		}

		internal void ReportUpload(long uploaded, long uploadLength)
		{
			OnUploadProgress?.Invoke(this, uploaded, uploadLength);
		}

		public HTTPRequest Send()
		{
			try
			{
				var message = new HttpRequestMessage(MethodType == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, Uri);
				if (RawData != null)
				{
					message.Content = new UploadContent(this);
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

	/// <summary>The request's body, sent in pieces with the request's upload progress after each.</summary>
	class UploadContent : HttpContent
	{
		const int PIECE = 16 * 1024;
		readonly HTTPRequest request;

		public UploadContent(HTTPRequest request)
		{
			this.request = request;
		}

		protected override void SerializeToStream(System.IO.Stream stream, System.Net.TransportContext context, System.Threading.CancellationToken cancellationToken)
		{
			byte[] data = request.RawData;
			for (int sent = 0; sent < data.Length;)
			{
				int piece = Math.Min(PIECE, data.Length - sent);
				stream.Write(data, sent, piece);
				sent += piece;
				request.ReportUpload(sent, data.Length);
			}
		}

		protected override System.Threading.Tasks.Task SerializeToStreamAsync(System.IO.Stream stream, System.Net.TransportContext context)
		{
			SerializeToStream(stream, context, default);
			return System.Threading.Tasks.Task.CompletedTask;
		}

		protected override bool TryComputeLength(out long length)
		{
			length = request.RawData.Length;
			return true;
		}
	}
}
