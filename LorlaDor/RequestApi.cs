using System;
using RestSharp;
using RestSharp.Serialization.Json;

namespace LorlaDor {
    public class RequestApi {
        protected string BaseUrl = "";
        private string access_token = "";
        public RequestApi(ApiConfiguration config) {
            BaseUrl = config.getBaseUrl();
            access_token = config.getAccessToken();
        }

        public ApiResponse Execute<T>(RestRequest request) where T : new() {
            ApiResponse apiRes = new ApiResponse();
            var client = new RestClient();
            client.BaseUrl = new Uri(BaseUrl);
            // The token is sent as "Bearer <token>"; an empty token still yields the header with
            // nothing after the prefix.
            request.AddParameter("Authorization" , string.Format( "Bearer " + access_token), ParameterType.HttpHeader);

            IRestResponse<T> response = client.Execute<T>(request);

            if (response.ErrorException != null && (response.StatusCode == 0 || response.StatusCode == System.Net.HttpStatusCode.OK)) {
                // Transport failures, and a 200 whose body can't be read as T, throw instead of
                // returning a failed result, so callers must catch ApplicationException.
                throw new ApplicationException("Error retrieving response. Check inner details for more info.", response.ErrorException);
            }

            // DESERIALIZE ERROR STATUS
            if(response.StatusCode != System.Net.HttpStatusCode.OK) {
                // Any non-200 status replaces the result with the server's error body, which
                // carries the message; a body that is not JSON leaves the result empty.
                try {
                    apiRes = new JsonDeserializer().Deserialize<ApiResponse>(response) ?? apiRes;
                } catch (System.Runtime.Serialization.SerializationException) {
                }
                apiRes.success = false;
            } else {
                apiRes.success = true;
            }

            // Set on both paths, so a failed call may still carry whatever RestSharp deserialized
            // as T.
            apiRes.data = response.Data;

            return apiRes;
        }

        public ApiResponse ExecuteNonResult(RestRequest request) {
            ApiResponse apiRes = new ApiResponse();
            var client = new RestClient();
            client.BaseUrl = new Uri(BaseUrl);
            request.AddParameter("Authorization" , string.Format("Bearer " + access_token), ParameterType.HttpHeader);
            IRestResponse response = client.Execute(request);

            if (response.ErrorException != null) {
                throw new ApplicationException("Error retrieving response. Check inner details for more info.", response.ErrorException);
            }

            // The body is parsed as ApiResponse for every status, so message and data come from
            // the server; a body that is not JSON leaves the result empty.
            try {
                apiRes = new JsonDeserializer().Deserialize<ApiResponse>(response) ?? apiRes;
            } catch (System.Runtime.Serialization.SerializationException) {
            }

            if (response.StatusCode != System.Net.HttpStatusCode.OK) {
                apiRes.success = false;
            } else {
                apiRes.success  = true;
            }

            return apiRes;
        }
    }
}
