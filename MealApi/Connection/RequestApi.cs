/*
 * Sends RestSharp requests to a fixed base URL, signed with HTTP basic authentication from the
 * account id and secret key given to the constructor, and wraps each outcome in an ApiResponse.
 * Execute reads the body as T into data. ExecuteNonResult only parses the body as an ApiResponse.
 * Each call builds its own client, so calls share nothing but the credentials and URL.
 */
using MealApi.Sources;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Serialization.Json;
using System;
using System.Net;
using System.Runtime.Serialization;

namespace MealApi.Connection
{
   public class RequestApi
    {
        protected String _accountSid;
        protected String _secretKey;
        protected String BaseUrl = "http://freemeal.example";
        public RequestApi(String accountSid, String secretKey)
        {
            _accountSid = accountSid;
            _secretKey = secretKey;
        }

        public ApiResponse Execute<T>(RestRequest request) where T:new()
        {
            ApiResponse result = new ApiResponse();
            var client = new RestClient();
            client.BaseUrl = new Uri(BaseUrl);
            client.Authenticator = new HttpBasicAuthenticator(_accountSid, _secretKey);
            var response = client.Execute<T>(request);
            // A transport failure (status 0), or a 200 whose body can't be read as T, throws with
            // RestSharp's exception inside; an error under any other status falls through to the
            // failure branch.
            if (response.ErrorException != null && (response.StatusCode == 0 || response.StatusCode == HttpStatusCode.OK))
            {
                const string message = "Error retrieving response. Check inner details for more info.";
                throw new ApplicationException(message, response.ErrorException);
            }
            if (response.StatusCode != HttpStatusCode.OK)
            {
                try
                {
                    // On a non-200 status the server's error body becomes the result; a null
                    // result or a SerializationException keeps the empty one.
                    result = new JsonDeserializer().Deserialize<ApiResponse>(response) ?? result;
                }
                catch (SerializationException)
                {
                }
                result.success = false;
            }
            else
            {
                result.success = true;
            }
            // Filled on both branches, so a failed call can still carry a partly read T.
            result.data = response.Data;
            return result;
        }

        public ApiResponse ExecuteNonResult(RestRequest request)
        {
            ApiResponse result = new ApiResponse();
            var client = new RestClient()
            {
                BaseUrl = new Uri(BaseUrl),
                Authenticator = new HttpBasicAuthenticator(_accountSid, _secretKey)
            };

            var response = client.Execute(request);
            // Unlike Execute, any RestSharp exception throws here, whatever the status.
            if (response.ErrorException != null)
            {
                const string message = "Error retrieving response. Check inner details for more info.";
                throw new ApplicationException(message, response.ErrorException);
            }
            try
            {
                result = new JsonDeserializer().Deserialize<ApiResponse>(response) ?? result;
            }
            catch (SerializationException)
            {
            }
            if (response.StatusCode != HttpStatusCode.OK)
            {
                result.success = false;
            }
            else
            {
                result.success = true;
            }
            return result;
        }
    }
}
