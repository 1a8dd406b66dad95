/*
 * Fetches settings JSON and loyalty XML from a REST backend, authorising each GET with an OAuth2
 * bearer token. Both public requests build a path from the endpoint version and environment
 * settings and go through ExecuteRequest. ExecuteRequest gets a token, sends an authenticated GET,
 * and on HTTP 410 Gone forces a token refresh and retries once. The token is held in the
 * tokenResponse field and reused by later calls until a successful token response replaces it.
 * Exceptions from requests and parsing are caught and logged, so failures reach callers as null
 * results.
 */
using System;
using System.Net;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using Fenvato.BackendService.Models.Response;
using Fenvato.BackendService.Properties;
using Fenvato.Core.Services;
using Fenvato.BackendService.Helpers;
using Fenvato.BackendService.Interfaces;
using Fenvato.Core.Helpers;

namespace Fenvato.BackendService
{
	public class BackendServiceClient : IBackendServiceClient
	{
		private readonly ILoggingService loggingService;

		private const string SettingsUrlSegmentName = "settings";
		private const string LoyaltyUrlSegmentName = "loyalty";
		private const string ContentTypeHeaderName = "content-type";
		private const string AcceptHeaderName = "Accept";
		private const string FormUrlencodedHeaderValue = "application/x-www-form-urlencoded";
		private const string ApplicationJsonHeaderValue = "application/json";
		private const int TimeoutInMilliseconds = 5000;
		private const string GratdTypeParameterName = "grant_type";
		private const string CreateTokenGrandType = "client_credentials";
		private const string RefreshTokenGrandType = "refresh_token";
		private const string TokenType = "Bearer";

		/// <summary>
		/// Null until the first OK token response with content, then reused across calls. A failed
		/// refresh leaves the previous value in place.
		/// </summary>
		private TokenResponse tokenResponse;

		public BackendServiceClient(ILoggingService loggingService)
		{
			this.loggingService = loggingService;
		}

		public BackendServiceResponse SettingsRequest()
		{
			loggingService.LogInfo();

			BackendServiceResponse backendServiceResponse = null;

			// With endpoint version v1 and environment prod, the resource is settings/v1/prod, and
			// AuthenticatedRequest appends it to the backend endpoint.
			var resource = string.Format($"{SettingsUrlSegmentName}/{Settings.Default.EndpointVersion}/{Settings.Default.Environment}");
			var response = ExecuteRequest(resource);
			// A non-OK status, an empty body, or a null response from a caught exception all leave
			// the result null.
			if (response?.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
			{
				try
				{
					// Malformed JSON is logged and yields null, the same outcome as a failed
					// request.
					backendServiceResponse = JsonConvert.DeserializeObject<BackendServiceResponse>(response.Content);
				}
				catch (Exception e)
				{
					loggingService.LogError(e);
				}
			}

			return backendServiceResponse;
		}

		public System.Xml.XmlDocument LoyaltyRequest()
		{
			loggingService.LogInfo();

			System.Xml.XmlDocument xmlDocument = null;

			var resource = string.Format($"{LoyaltyUrlSegmentName}/{Settings.Default.EndpointVersion}/{Settings.Default.Environment}");
			var response = ExecuteRequest(resource);
			if (response?.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
			{
				try
				{
					// The document is created before parsing. If LoadXml throws, the catch clears
					// this empty or partial document, so null is returned and the caller falls
					// back to cache.
					xmlDocument = new System.Xml.XmlDocument();
					xmlDocument.LoadXml(response.Content);
					loggingService.LogInfo("Resposne content *Attached", response.Content);
				}
				catch (Exception e)
				{
					xmlDocument = null;
					loggingService.LogError(e);
				}
			}

			return xmlDocument;
		}

		private IRestResponse ExecuteRequest(string resource)
		{
			loggingService.LogInfo();
			var tokenResponse = TokenRequest();
			var response = AuthenticatedRequest(resource, tokenResponse?.AccessToken);
			// Only 410 Gone counts as token expiry here. Any other status is returned to the
			// caller without a retry.
			if (response?.StatusCode == HttpStatusCode.Gone)
			{
				loggingService.LogInfo("Token has been expired.");
				// The forced refresh bypasses the cached token. If the refresh fails, TokenRequest
				// returns the old token and the retry sends it again.
				tokenResponse = TokenRequest(true);
				response = AuthenticatedRequest(resource, tokenResponse?.AccessToken);
			}

			return response;
		}

		private IRestResponse AuthenticatedRequest(string resource, string token)
		{
			IRestResponse response = null;

			try
			{
				// A new client is built per call with the full URL as its base, so the request
				// itself carries no resource path.
				var client = new RestClient($"{Settings.Default.BackendServiceEndpoint}/{resource}");
				loggingService.LogInfo($"Endpoint: {client.BaseUrl}");
				var request = new RestRequest(Method.GET)
				{
					Timeout = TimeoutInMilliseconds
				};
				client.Authenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(token, TokenType);
				response = client.Execute(request);
			}
			catch (Exception e)
			{
				loggingService.LogError(e);
			}

			// Logs the numeric and named status, and both are blank when Execute threw and
			// response stayed null.
			loggingService.LogInfo($"Response: {(int?) response?.StatusCode} {response?.StatusCode}");
			return response;
		}

		private TokenResponse TokenRequest(bool isRefresh = false)
		{
			// Tokens are not checked for age here. Expiry is only detected through the 410 in
			// ExecuteRequest, which then passes isRefresh.
			if (tokenResponse != null && !isRefresh)
			{
				loggingService.LogInfo("Token already created");
				return tokenResponse;
			}

			try
			{
				// The decrypted connection setting supplies the login and password used for basic
				// authentication on the create-token path.
				var credentials = ConnectionHelper.GetCredentials(ConnectionHelper.Decrypt(Settings.Default.Connection));

				var client = new RestClient(Settings.Default.TokenEndpoint);
				loggingService.LogInfo($"Endpoint: {client.BaseUrl}");
				var request = new RestRequest(Method.POST)
				{
					Timeout = TimeoutInMilliseconds
				};

				request.AddHeader(ContentTypeHeaderName, FormUrlencodedHeaderValue);
				request.AddHeader(AcceptHeaderName, ApplicationJsonHeaderValue);

				// The refresh grant is used only when a refresh is forced and a refresh token
				// exists. Otherwise a new token is created with client credentials, even on a
				// forced refresh.
				if (isRefresh && !string.IsNullOrEmpty(tokenResponse?.RefreshToken))
				{
					loggingService.LogInfo("Refresh token request");
					// Produces a form body of the shape
					// grant_type=refresh_token&refresh_token=value.
					var body = $"{GratdTypeParameterName}={RefreshTokenGrandType}" +
					           $"&{RefreshTokenGrandType}={tokenResponse.RefreshToken}";
					request.AddParameter(FormUrlencodedHeaderValue, body, ParameterType.RequestBody);
				}
				else
				{
					loggingService.LogInfo("Create token request");
					request.AddParameter(FormUrlencodedHeaderValue,
						$"{GratdTypeParameterName}={CreateTokenGrandType}", ParameterType.RequestBody);
					client.Authenticator = new HttpBasicAuthenticator(
						SecureStringHelper.ToRegularString(credentials.Login),
						SecureStringHelper.ToRegularString(credentials.Password));
				}
				var response = client.Execute(request);
				// Only an OK response with content replaces the stored token. Otherwise the
				// previous token, which may be null, is returned.
				if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
				{
					tokenResponse = JsonConvert.DeserializeObject<TokenResponse>(response.Content);
				}
			}
			catch (Exception e)
			{
				loggingService.LogError(e);
			}

			return tokenResponse;
		}
	}
}
