/*
 * Stores a base URL and access token, which getters expose to RequestApi; both stay empty unless
 * set by the two-argument constructor or a subclass.
 */
namespace LorlaDor {
    public class ApiConfiguration {
        /// <summary>
        /// Protected so subclasses can set their own defaults.
        /// </summary>
        protected string BaseUrl = "";
        protected string access_token = "";

        public ApiConfiguration()
        {

        }

        public ApiConfiguration( string base_url, string access_token)
        {
            BaseUrl = base_url;
            this.access_token = access_token;
        }

        public string getBaseUrl() {
            return BaseUrl;
        }

        public string getAccessToken() {
            return access_token;
        }
    }
}
