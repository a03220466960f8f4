/*
 * Looks up employees by id with a GET to the employee find endpoint, sending a bearer-name header
 * and returning the executed response.
 */
using RestSharp;
using System.Collections.Generic;

namespace LorlaDor.Datasource {
    public static class EmployeeApi {

        static DatasourceConfig config = new DatasourceConfig();
        /// <summary>
        /// The executor gets its own new DatasourceConfig, not the config field above.
        /// </summary>
        static RequestApi rq = new RequestApi(new DatasourceConfig());

        /// <summary>
        /// With active false the query sends ac=false, e.g. q=42&amp;ac=false.
        /// </summary>
        public static ApiResponse find(string employee_id, bool active = false) {
            RestRequest request = new RestRequest(Method.GET);
            request.AddHeader("bearer-name", config.bearerName );
            // The id is URL-escaped, so "a b" becomes "a%20b"; a null id makes EscapeDataString
            // throw.
            request.Resource = "/api/employee/find?q="+System.Uri.EscapeDataString(employee_id) + "&ac=" + (active ? "true" : "false");
            return rq.Execute<List<Employee>>(request);
        }
    }
}
