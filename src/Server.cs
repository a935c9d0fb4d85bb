/*
 * Sends requests to the lobby server as JSON POSTs over one shared HttpClient with a ten-second
 * timeout. WrapRequest puts a request inside an envelope that adds the device id, game id and
 * version around the request's own JSON and keeps its url. SendPostRequest blocks on the
 * synchronous Send and hands the response body to the callback only after a success status.
 */
using Boomlagoon.JSON;
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using UnityEngine;

/// <summary>
/// Wraps requests in the device envelope and posts them to the lobby server.
/// </summary>
public static class Server
{
	private static readonly HttpClient client = new HttpClient {
		Timeout = TimeSpan.FromSeconds(10)
	};

	public static AbstractRequest WrapRequest(AbstractRequest request)
	{
		return new WrappedRequest(request);
	}

	/// <summary>
	/// Blocks until the answer arrives; a failure is logged and the callback is not called.
	/// </summary>
	public static void SendPostRequest(AbstractRequest request, Action<string> callback)
	{
		string body;
		try
		{
			string address = The.setup.LobbyServerAddress + request.url;
			using (HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, address))
			{
				message.Content = new StringContent(request.Serialize(), Encoding.UTF8, "application/json");
				using (HttpResponseMessage response = client.Send(message))
				{
					// A non-success status throws here, so it takes the same logged, no-callback
					// path as a network error or a timeout.
					response.EnsureSuccessStatusCode();
					using (StreamReader reader = new StreamReader(response.Content.ReadAsStream()))
					{
						body = reader.ReadToEnd();
					}
				}
			}
		}
		catch (Exception ex)
		{
			Debug.LogError("Request " + request.url + " failed: " + ex.Message);
			return;
		}
		if (callback != null)
		{
			callback(body);
		}
	}

	private class WrappedRequest : AbstractRequest
	{
		private readonly AbstractRequest request;

		public WrappedRequest(AbstractRequest request)
		{
			this.request = request;
		}

		public override string url
		{
			get
			{
				return this.request.url;
			}
		}

		public override string Serialize()
		{
			JsonObject jsonObject = new JsonObject();
			jsonObject.Add("_t", "WrappedRequest");
			// A null id is left out rather than written.
			if (CommonScript.deviceId != null)
			{
				jsonObject.Add("deviceId", CommonScript.deviceId);
			}
			if (The.config.gameId != null)
			{
				jsonObject.Add("gameId", The.config.gameId);
			}
			jsonObject.Add("version", The.config.FullVersion);
			// The inner JSON is parsed back into an object so that it nests as an object, not as a
			// quoted string.
			jsonObject.Add("request", JsonObject.Parse(this.request.Serialize()));
			return jsonObject.ToString();
		}
	}
}
