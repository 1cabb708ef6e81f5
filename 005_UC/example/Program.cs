// Host example for UC.Electron: it plays the part edge-js plays for the Electron app, and no more.
// For each call it loads UC.Electron.<Class>, turns the JSON input into what edge-js would pass
// (objects as ExpandoObject, arrays as object[], whole numbers as int, other numbers as double;
// the JSON string "callback" stands for a JS function and becomes a Func<object, Task<object>>
// that prints what it receives), awaits <Method> and prints the result as JSON or the exception.
// Several calls run in order in one process, so a callback one call sets sees the next ones.
//
//   dotnet run --project 005_UC/example -- <Class> <Method> '<json input>' [<Class> <Method> '<json input>' ...]
using System.Dynamic;
using System.Reflection;
using System.Text.Json;

if (args.Length == 0 || args.Length % 3 != 0)
{
    Console.Error.WriteLine("usage: <Class> <Method> '<json input>' [<Class> <Method> '<json input>' ...]");
    return 2;
}

var bridge = Assembly.Load("UC.Electron");
var exitCode = 0;
for (var i = 0; i < args.Length; i += 3)
{
    var call = $"{args[i]}.{args[i + 1]}";
    try
    {
        var type = bridge.GetType($"UC.Electron.{args[i]}", throwOnError: true)!;
        var method = type.GetMethod(args[i + 1]) ?? throw new MissingMethodException(type.FullName, args[i + 1]);
        var input = ToInput(JsonDocument.Parse(args[i + 2]).RootElement);
        var task = (Task)method.Invoke(Activator.CreateInstance(type), [input])!;
        await task;
        Console.WriteLine($"{call} => {ToJson(task.GetType().GetProperty("Result")!.GetValue(task))}");
    }
    catch (Exception ex)
    {
        if (ex is TargetInvocationException { InnerException: { } thrown })
            ex = thrown;
        Console.WriteLine($"{call} threw {ex.GetType().FullName}: {ex.Message}"
            + (ex.InnerException is { } inner ? $" ---> {inner.GetType().FullName}: {inner.Message}" : ""));
        exitCode = 1;
    }
}
return exitCode;

static object? ToInput(JsonElement json)
{
    switch (json.ValueKind)
    {
        case JsonValueKind.Object:
            IDictionary<string, object?> expando = new ExpandoObject();
            foreach (var member in json.EnumerateObject())
                expando[member.Name] = ToInput(member.Value);
            return expando;
        case JsonValueKind.Array:
            return json.EnumerateArray().Select(ToInput).ToArray();
        case JsonValueKind.String:
            return json.GetString() == "callback" ? new Func<object, Task<object>>(Callback) : json.GetString();
        case JsonValueKind.Number:
            return json.TryGetInt32(out var whole) ? whole : (object)json.GetDouble();
        case JsonValueKind.True:
            return true;
        case JsonValueKind.False:
            return false;
        default:
            return null;
    }
}

static Task<object> Callback(object payload)
{
    Console.WriteLine($"callback <= {ToJson(payload)}");
    return Task.FromResult<object>(null!);
}

static string ToJson(object? value) => JsonSerializer.Serialize(value);
