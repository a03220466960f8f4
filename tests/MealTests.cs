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
        Assert.Equal(new[] { "Lentil soup", "Rice with chicken" }, ((List<Meal>)response.data).Select(m => m.name));
    }

    [Fact]
    public void FailuresCarryTheServersMessage() {
        var wrongSecret = new RequestApi("AC100", "wrong").Execute<List<Meal>>(Request("/api/meals"));
        Assert.False(wrongSecret.success);
        Assert.Equal("Invalid credentials", wrongSecret.message);

        var unknown = new RequestApi("AC100", "meal-secret").ExecuteNonResult(Request("/api/unknown"));
        Assert.False(unknown.success);
        Assert.Equal("Not found", unknown.message);
    }
}
