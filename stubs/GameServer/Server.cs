// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>Marks a static handler `object Name(Request request)` for a route such as "character/create" (one or more).</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class RouteAttribute : Attribute
    {
        public RouteAttribute(string path) { Path = path; }
        public string Path { get; }
    }

    /// <summary>One request: the path segments after the route, and the JSON body of a POST.</summary>
    public class Request
    {
        public Server Server;
        public string[] Segments;
        public string Body;

        public Store Store { get { return Server.Store; } }
        public Catalogue Catalogue { get { return Server.Catalogue; } }
        public int Int(int index) { return int.Parse(Segments[index]); }

        private POSTWebserviceObject post;
        public POSTWebserviceObject Post
        {
            get { return post ?? (post = (POSTWebserviceObject)JsonSerializer.Deserialize(typeof(POSTWebserviceObject), Body) ?? new POSTWebserviceObject()); }
        }

        public T BodyAs<T>() where T : class, new()
        {
            return (JsonSerializer.Deserialize(typeof(T), Body) as T) ?? new T();
        }

        /// <summary>The character named by the POST body's ids, or by the GET path's {server}/{user}/{character}.</summary>
        public CharState Character
        {
            get
            {
                if (Body != null)
                {
                    return Store.FindCharacter(Post.ServerId, Post.UserObject == null ? 0 : Post.UserObject.Id, Post.CharacterObject == null ? 0 : Post.CharacterObject.Id);
                }
                return Store.FindCharacter(Int(0), Int(1), Int(2));
            }
        }

        /// <summary>The character named by the POST body's target ids (a duel's defender, a blacksmith's customer).</summary>
        public CharState Target
        {
            get { return Post.TargetUserObject == null || Post.TargetCharacterObject == null ? null : Store.FindCharacter(Post.ServerId, Post.TargetUserObject.Id, Post.TargetCharacterObject.Id); }
        }

        /// <summary>The posted equipment item among the given character's items, or null.</summary>
        public CharacterItemEquipmentObject PostedEquipment(CharState character)
        {
            CharacterItemEquipmentObject posted = Post.CharacterItemEquipmentObject;
            return character == null || posted == null ? null : character.Equipment.Find(e => e.Id == posted.Id);
        }
    }

    public class Server
    {
        private readonly Dictionary<string, MethodInfo> routes = new Dictionary<string, MethodInfo>();
        private WebApplication app;

        public Server(Catalogue catalogue)
        {
            Catalogue = catalogue;
            Store = new Store(catalogue);
            foreach (MethodInfo method in typeof(Server).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                foreach (RouteAttribute route in method.GetCustomAttributes<RouteAttribute>())
                {
                    routes.Add(route.Path, method);
                }
            }
        }

        public Catalogue Catalogue { get; }
        public Store Store { get; }

        /// <summary>Listens on the given address, e.g. http://127.0.0.1:5080/; any Host header is answered, so the
        /// client's connectivity check, sent here through the proxy setting, gets its 200.</summary>
        public void Start(string prefix)
        {
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            app = builder.Build();
            app.Urls.Add(prefix);
            app.Run(Answer);
            app.StartAsync().Wait();
        }

        /// <summary>Returns when the process is asked to stop (Ctrl+C, SIGTERM).</summary>
        public void WaitForShutdown()
        {
            app.WaitForShutdown();
        }

        private async Task Answer(HttpContext context)
        {
            string body = null;
            if (context.Request.Method == "POST")
            {
                using (StreamReader reader = new StreamReader(context.Request.Body, Encoding.UTF8))
                {
                    body = await reader.ReadToEndAsync();
                }
            }
            string reply = Handle(context.Request.Path.Value, body);
            context.Response.StatusCode = 200;
            context.Response.ContentType = "application/json; charset=UTF-8";
            await context.Response.WriteAsync(reply);
        }

        /// <summary>Finds the longest route that starts the path and hands the rest of the path to it.
        /// Any other request gets an empty 200 (the client's connectivity check reaches here).</summary>
        public string Handle(string path, string body)
        {
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            for (int length = Math.Min(parts.Length, 3); length > 0; length--)
            {
                MethodInfo method;
                if (routes.TryGetValue(string.Join("/", parts.Take(length)), out method))
                {
                    Request request = new Request { Server = this, Segments = parts.Skip(length).ToArray(), Body = body };
                    object result;
                    lock (Store)
                    {
                        try
                        {
                            result = method.Invoke(null, new object[] { request });
                        }
                        catch (TargetInvocationException e)
                        {
                            Console.Error.WriteLine(path + ": " + e.InnerException);
                            result = Store.Refuse("The server could not do that");
                        }
                    }
                    return result == null ? "null" : JsonSerializer.Serialize(result.GetType(), result);
                }
            }
            return "{}";
        }
    }
}
