/*
 * Runs MealApi's RequestApi, built from an account and a secret, against the server Stub starts,
 * and parses replies into the test's own Meal type. A wrong secret, an unknown route, an empty
 * body or an HTML error page must give success false, with the server's message where it sends
 * JSON. A refused connection must throw ApplicationException.
 */
using MealApi.Connection;
using RestSharp;
using Xunit;

public class MealTests {
    /// <summary>
    /// The caller's own meal type.
    /// </summary>
    public class Meal {
        public int id { get; set; }
        public string name { get; set; }
    }

    public MealTests() {
        Stub.Start();
    }

    static RestRequest Request(string resource) => new RestRequest(resource, Method.GET);

    [Fact]
    public void ListsMealsWithTheAccountsCredentials() {
        var response = new RequestApi("AC100", "meal-secret").Execute<List<Meal>>(Request("/api/meals"));
        Assert.True(response.success);
        // Assert.Equal compares the sequences in order, so the names must come back in the order
        // the server lists them.
        Assert.Equal(new[] { "Lentil soup", "Rice with chicken" }, ((List<Meal>)response.data).Select(m => m.name));
    }

    [Fact]
    public void FailuresCarryTheServersMessage() {
        var wrongSecret = new RequestApi("AC100", "wrong").Execute<List<Meal>>(Request("/api/meals"));
        Assert.False(wrongSecret.success);
        Assert.Equal("Invalid credentials", wrongSecret.message);

        var api = new RequestApi("AC100", "meal-secret");
        var unknown = api.ExecuteNonResult(Request("/api/unknown"));
        Assert.False(unknown.success);
        Assert.Equal("Not found", unknown.message);

        // The stand-in answers a missing page with an empty body.
        Assert.False(api.Execute<List<Meal>>(Request("/index.html")).success);
        Assert.False(api.ExecuteNonResult(Request("/index.html")).success);

        // The full URL that ErrorPage returns replaces the resource and reaches a 500 HTML page,
        // which must give a failure, not an exception.
        Assert.False(api.Execute<List<Meal>>(Request(Stub.ErrorPage())).success);
    }

    [Fact]
    public void TransportFailureThrows() {
        // An absolute resource goes past the base URL, here to a port where nothing listens.
        var api = new RequestApi("AC100", "meal-secret");
        Assert.Throws<ApplicationException>(() => api.Execute<List<Meal>>(Request("http://127.0.0.1:1/api/meals")));
        Assert.Throws<ApplicationException>(() => api.ExecuteNonResult(Request("http://127.0.0.1:1/api/meals")));
    }
}
