// Stand-in for the server that the plug-in logs in to (the service and the database behind it),
// which can't be had here. It knows one account; its login opens a session under a random token
// in a cookie, and its session check answers by that token.
// Usage: HPSMServer.exe http://127.0.0.1:PORT/ USER PASSWORD
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;

namespace IXVEVO.SCCM.Stubs.HPSMServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Thread serving = Start(args[0], args[1], args[2]);
            Console.WriteLine("Listening on " + args[0]);
            serving.Join();
        }

        /// <summary>
        /// Listens on the prefix before it returns, then answers on a background thread.
        /// </summary>
        public static Thread Start(string prefix, string user, string password)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            var sessions = new HashSet<string>();
            var serving = new Thread(() =>
            {
                while (true)
                {
                    Answer(listener.GetContext(), user, password, sessions);
                }
            })
            {
                IsBackground = true
            };
            serving.Start();
            return serving;
        }

        private static void Answer(HttpListenerContext context, string user, string password, HashSet<string> sessions)
        {
            HttpListenerResponse response = context.Response;
            response.StatusCode = 401;
            if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath.EndsWith("/login"))
            {
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    var form = HttpUtility.ParseQueryString(reader.ReadToEnd());
                    if (form["user"] == user && form["password"] == password)
                    {
                        string token = Guid.NewGuid().ToString("N");
                        sessions.Add(token);
                        response.SetCookie(new Cookie("session", token, "/"));
                        response.StatusCode = 200;
                    }
                }
            }
            else if (context.Request.Url.AbsolutePath.EndsWith("/session"))
            {
                Cookie cookie = context.Request.Cookies["session"];
                if (cookie != null && sessions.Contains(cookie.Value))
                {
                    response.StatusCode = 200;
                }
            }

            response.Close();
        }
    }
}
