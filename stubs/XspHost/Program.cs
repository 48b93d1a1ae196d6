// Stand-in for Mono's xsp4 web server (mono-xsp4 4.2 of this distribution does not load on Mono 6.8: its
// TLS types are no longer in Mono.Security). It serves one ASP.NET site folder over HTTP on a loopback
// address: the site's ASP.NET application domain listens with HttpListener and runs each request through
// HttpRuntime, as xsp4 does with its own sockets. Start it from the site's bin folder (the site references it):
//   mono examples/web/bin/XspHost.exe --root examples/web --address 127.0.0.1 --port 8099
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web.Hosting;

namespace XspHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string root = ".", address = "127.0.0.1";
            int port = 8080;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--root") root = args[i + 1];
                else if (args[i] == "--address") address = args[i + 1];
                else if (args[i] == "--port") port = int.Parse(args[i + 1]);
            }
            if (!IPAddress.IsLoopback(IPAddress.Parse(address)))
            {
                Console.Error.WriteLine("Only a loopback address is served.");
                return 2;
            }
            var site = (Site)ApplicationHost.CreateApplicationHost(typeof(Site), "/", Path.GetFullPath(root));
            string prefix = string.Format("http://{0}:{1}/", address, port);
            site.Listen(prefix);
            Console.WriteLine("Listening on {0} (root {1}); Ctrl+C stops.", prefix, Path.GetFullPath(root));
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>The site's side, in its ASP.NET application domain.</summary>
    public class Site : MarshalByRefObject
    {
        private HttpListener listener;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Listen(string prefix)
        {
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Process(context));
            }
        }

        private static void Process(HttpListenerContext context)
        {
            try
            {
                System.Web.HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                context.Response.StatusCode = 500;
                context.Response.Close();
            }
        }
    }
}
