// Part of the stand-ins in stubs/ (HomeCloud and Device): a plain HTTP server on a loopback address that
// answers each call with the text that Answer gives, one call at a time.
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs
{
    public abstract class LoopbackServer
    {
        readonly HttpListener listener = new HttpListener();

        protected LoopbackServer(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        protected abstract string Answer(HttpListenerRequest request, string body);

        void Serve()
        {
            while (true)
            {
                var context = listener.GetContext();
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                string answer;
                lock (this) answer = Answer(context.Request, body);
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
