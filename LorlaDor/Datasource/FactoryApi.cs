/*
 * Fetches all factories: it builds a GET request for the factory list path with a bearer-name
 * header, and RequestApi sends it and reads the body into a List of Factory.
 */
using RestSharp;
using System.Collections.Generic;

namespace LorlaDor.Datasource {
    public static class FactoryApi {

        static DatasourceConfig config = new DatasourceConfig();
        /// <summary>
        /// A separate DatasourceConfig instance, so URL and token equal config's defaults.
        /// </summary>
        static RequestApi rq = new RequestApi(new DatasourceConfig());

        public static ApiResponse factories() {
            RestRequest request = new RestRequest(Method.GET);
            request.AddHeader("bearer-name", config.bearerName );
            request.Resource = "/api/factory/get/all";
            return rq.Execute<List<Factory>>(request);
        }
    }
}
