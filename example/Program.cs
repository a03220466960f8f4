// Calls both libraries as a user's program does: [query] [active] go to EmployeeApi.find.
using LorlaDor.Datasource;
using RestSharp;

const string Account = "AC100";
const string Secret = "meal-secret";

var employees = EmployeeApi.find(args.Length > 0 ? args[0] : "", args.Length > 1 && args[1] == "active");
Print<Employee>(employees.success, employees.message, employees.data, e => $"{e.employee_id} {e.name} {e.active}");
var factories = FactoryApi.factories();
Print<Factory>(factories.success, factories.message, factories.data, f => $"{f.id} {f.code} {f.description}");
var meals = new MealApi.Connection.RequestApi(Account, Secret).Execute<List<Meal>>(new RestRequest("/api/meals", Method.GET));
Print<Meal>(meals.success, meals.message, meals.data, m => $"{m.id} {m.name}");

void Print<T>(bool success, string message, object data, Func<T, string> line) {
    Console.WriteLine($"success: {success}, message: {message}");
    foreach (var item in data as List<T> ?? new List<T>()) {
        Console.WriteLine(line(item));
    }
}

/// <summary>
/// One meal as the meal service lists it.
/// </summary>
class Meal {
    public int id { get; set; }
    public string name { get; set; }
}
