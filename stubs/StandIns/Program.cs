// Stand-ins for the outside web services that BigBook talks to, for runs and tests on a machine
// that cannot reach them. They listen on 127.0.0.1 only.
//   dotnet run --project stubs/StandIns -- [http://127.0.0.1:5080] [data folder]
var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
var data = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
new StandIns.StandInServer(data).Build(url).Run();
