/*
 * Sets the datasource service's base URL, access token and bearer-name value as defaults when
 * constructed.
 */
namespace LorlaDor.Datasource {
    class DatasourceConfig: ApiConfiguration {
        public string bearerName;
        public DatasourceConfig() {
            access_token = "YOUR_ACCESS_TOKEN";
            BaseUrl = "http://datasource.example";
            bearerName = "employee";
        }
    }

}
