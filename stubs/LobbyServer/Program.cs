// Stand-in for the game's lobby server: listens on the address given on the command line, prints every POST and answers {}.
using System;
using System.IO;
using System.Net;

string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
if (!prefix.EndsWith("/")) prefix += "/";
var listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("Lobby server stand-in listening on " + prefix);
Console.Out.Flush();
byte[] answer = "{}"u8.ToArray();
while (true) {
    HttpListenerContext context = listener.GetContext();
    if (context.Request.HttpMethod == "POST") {
        using (var reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding)) {
            Console.WriteLine("POST " + context.Request.Url.AbsolutePath + " " + reader.ReadToEnd());
        }
        Console.Out.Flush();
    }
    context.Response.ContentType = "application/json";
    context.Response.ContentLength64 = answer.Length;
    context.Response.OutputStream.Write(answer);
    context.Response.Close();
}
