/*
 * Starts the example host: the module system configures the services of ExampleModule and of the
 * modules it depends on, then initializes them, and the app runs.
 */
using Example;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddApplication<ExampleModule>();
var app = builder.Build();
app.InitializeApplication();
app.Run();
