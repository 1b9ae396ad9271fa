/*
 * Copies an HttpRequestMessage so it can be sent again, carrying over its method, URI, version,
 * properties and headers. The body is cloned only when it is form-url-encoded: it is read back as
 * a string, parsed into key/value pairs and wrapped in a new FormUrlEncodedContent. Any other body
 * type throws InvalidOperationException, and a null body stays null.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;

namespace Bill.Business.Utils.Extensions
{
	public static class HttpExtensions
	{
		public static async Task<HttpRequestMessage> CloneAsync(this HttpRequestMessage request)
		{
			var result = new HttpRequestMessage(request.Method, request.RequestUri)
			{
				Content = await CloneAsync(request.Content).ConfigureAwait(false),
				Version = request.Version
			};

			foreach (var property in request.Properties)
			{
				result.Properties.Add(property);
			}

			foreach (var header in request.Headers)
			{
				// TryAddWithoutValidation copies each header as it is, without the format checks
				// that Add applies.
				result.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}

			return result;
		}

		private static async Task<HttpContent> CloneAsync(this HttpContent content)
		{
			if (content == null)
			{
				return null;
			}

			if (content is FormUrlEncodedContent formUrlEncodedContent)
			{
				return new FormUrlEncodedContent(
					await ReadAsKeyValuePairsAsync(formUrlEncodedContent));
			}

			throw new InvalidOperationException($"Content type has not been handled {content.GetType()}");
		}

		public static async Task<IEnumerable<KeyValuePair<string, string>>> ReadAsKeyValuePairsAsync(this FormUrlEncodedContent content)
		{
			string formUrlEncoded = await content.ReadAsStringAsync();
			return ParseFormUrlEncodedContent(formUrlEncoded);
		}

		private static IEnumerable<KeyValuePair<string, string>> ParseFormUrlEncodedContent(string formUrlEncodedContentAsString)
		{
			var result = HttpUtility.ParseQueryString(formUrlEncodedContentAsString);
			for (int i = 0; i < result.Count; i++)
			{
				string key = result.GetKey(i);
				string[] values = result.GetValues(i);
				// Repeated keys merge into one pair, with their values joined by a comma and a
				// space: a=1&a=2 becomes (a, "1, 2").
				yield return new KeyValuePair<string, string>(key, string.Join(", ", values));
			}
		}
	}
}
