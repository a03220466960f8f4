// Stand-in for the data-source server (datasource.example) and the meal service (freemeal.example),
// reached as the HTTP proxy of the libraries; it serves data.json and checks their credentials.
using System.Text;
using System.Text.Json.Nodes;

var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
var app = WebApplication.Create(args);

app.Use(async (http, next) => {
    var expected = http.Request.Host.Host == "freemeal.example"
        ? "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(data["meal_account"] + ":" + data["meal_secret"]))
        : data["tokens"][http.Request.Headers["bearer-name"].ToString()] is JsonNode token ? "Bearer " + token : null;
    if (expected != null && http.Request.Headers.Authorization == expected) {
        await next();
    } else {
        await Results.Json(new { message = "Invalid credentials" }, statusCode: 401).ExecuteAsync(http);
    }
});

bool Contains(JsonNode value, string q) => value.ToString().Contains(q, StringComparison.OrdinalIgnoreCase);
app.MapGet("/api/employee/find", (string q, bool ac) => data["employees"].AsArray()
    .Where(e => (Contains(e["employee_id"], q ?? "") || Contains(e["name"], q ?? "")) && (!ac || (bool)e["active"])))
    .RequireHost("datasource.example");
app.MapGet("/api/factory/get/all", () => data["factories"]).RequireHost("datasource.example");
app.MapGet("/api/meals", () => data["meals"]).RequireHost("freemeal.example");
app.MapFallback(() => Results.Json(new { message = "Not found" }, statusCode: 404));
app.Run();
