/*
 * Runs EmployeeApi.find, FactoryApi.factories and RequestApi against the server Stub starts. Each
 * successful call must return its parsed list. A wrong token, an unknown route, an empty body or
 * an HTML error page must give success false, with the server's message where it sends JSON. A
 * refused connection must throw ApplicationException.
 */
using LorlaDor;
using LorlaDor.Datasource;
using RestSharp;
using Xunit;

public class DatasourceTests {
    /// <summary>
    /// Stub.Start is empty, so calling it only forces Stub's static constructor. That constructor
    /// runs once and returns after the server accepts a connection, so the server starts only once
    /// although xUnit creates an instance for each test.
    /// </summary>
    public DatasourceTests() {
        Stub.Start();
    }

    [Theory]
    [InlineData("e002", false, "E002")]
    [InlineData("lop", false, "E001 E003")]
    [InlineData("lop", true, "E001")]
    [InlineData("E001&B", false, "")]
    public void FindsEmployeesByIdOrName(string query, bool active, string ids) {
        var response = EmployeeApi.find(query, active);
        Assert.True(response.success);
        // A null data would make Select throw, so a search with no match must return an empty
        // list.
        Assert.Equal(ids, string.Join(" ", ((List<Employee>)response.data).Select(e => e.employee_id)));
    }

    [Fact]
    public void ListsFactories() {
        var response = FactoryApi.factories();
        Assert.True(response.success);
        Assert.Equal(new[] { "NTH", "STH" }, ((List<Factory>)response.data).Select(f => f.code));
    }

    static RestRequest Request(string resource) {
        var request = new RestRequest(resource, Method.GET);
        request.AddHeader("bearer-name", "employee");
        return request;
    }

    [Fact]
    public void FailuresCarryTheServersMessage() {
        var wrongToken = new RequestApi(new ApiConfiguration("http://datasource.example", "wrong")).Execute<List<Factory>>(Request("/api/factory/get/all"));
        Assert.False(wrongToken.success);
        Assert.Equal("Invalid credentials", wrongToken.message);

        // Getting 'Not found' and not 'Invalid credentials' shows this token passes, since the
        // server checks credentials before routing.
        var api = new RequestApi(new ApiConfiguration("http://datasource.example", "YOUR_ACCESS_TOKEN"));
        var unknown = api.ExecuteNonResult(Request("/api/unknown"));
        Assert.False(unknown.success);
        Assert.Equal("Not found", unknown.message);

        // The stand-in answers a missing page with an empty body.
        Assert.False(api.Execute<List<Factory>>(Request("/index.html")).success);
        Assert.False(api.ExecuteNonResult(Request("/index.html")).success);

        var errorPage = new RequestApi(new ApiConfiguration(Stub.ErrorPage(), "YOUR_ACCESS_TOKEN"));
        Assert.False(errorPage.Execute<List<Factory>>(Request("/")).success);
    }

    [Fact]
    public void TransportFailureThrows() {
        var api = new RequestApi(new ApiConfiguration("http://127.0.0.1:1", "YOUR_ACCESS_TOKEN"));
        Assert.Throws<ApplicationException>(() => api.Execute<List<Factory>>(Request("/api/factory/get/all")));
        Assert.Throws<ApplicationException>(() => api.ExecuteNonResult(Request("/api/factory/get/all")));
    }
}
