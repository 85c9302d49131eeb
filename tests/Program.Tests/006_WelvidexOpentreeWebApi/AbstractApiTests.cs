using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ProtoBuf;
using Welvidex.Opentree.WebApi;
using Xunit;

namespace Program.Tests.WebApi
{
    [ProtoContract]
    public class Item
    {
        [ProtoMember(1)] public int Id { get; set; }
        [ProtoMember(2)] public string Name { get; set; }
    }

    /// <summary>An API client written as the program's clients are.</summary>
    public class ItemsApi : AbstractApi
    {
        public ItemsApi(string basePath)
            : base(basePath)
        {
        }

        public ItemsApi(string basePath, IUserToken userToken)
            : base(basePath, userToken, false)
        {
        }

        public Task<Item> Get(string path, CancellationToken cancellationToken) =>
            _client.GetAsync<Item>(path, DefaultPolicy(cancellationToken), cancellationToken);

        public Task<HttpResponseMessage> Send(string path, CancellationToken cancellationToken) =>
            _client.SendAsync(path, DefaultPolicy(cancellationToken), HttpMethod.Get, cancellationToken);

        public async Task<Item> Post(string path, Item item, string mediaType, CancellationToken cancellationToken)
        {
            using (var content = HttpMessageExtensions.GetContent(item, mediaType))
            {
                return await _client.PostAsync<Item>(path, content, DefaultPolicy(cancellationToken), cancellationToken);
            }
        }
    }

    public class AbstractApiTests
    {
        // The server reads what the client sent with protobuf-net or Json.NET itself, and answers
        // in the same media type with the id incremented.
        private static (int, string, byte[]) Answer(System.Net.HttpListenerRequest request, byte[] body)
        {
            if (request.Url.AbsolutePath == "/items/missing")
            {
                string fault = JsonConvert.SerializeObject(WebApiFault.Create(new ArgumentNullFault("itemId")), JsonSerializerConstants.Communication.Fault);
                return (400, MediaTypes.JsonType, Encoding.UTF8.GetBytes(fault));
            }

            Item item = request.HttpMethod == "GET" ? new Item { Id = 1, Name = "got" }
                : request.ContentType == MediaTypes.ProtobufType ? Serializer.Deserialize<Item>(new MemoryStream(body))
                : JsonConvert.DeserializeObject<Item>(Encoding.UTF8.GetString(body));
            item.Id++;

            if (request.ContentType == MediaTypes.ProtobufType || request.Url.AbsolutePath.EndsWith("/proto"))
            {
                var stream = new MemoryStream();
                Serializer.Serialize(stream, item);
                return (200, MediaTypes.ProtobufType, stream.ToArray());
            }

            return (200, MediaTypes.JsonType, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(item)));
        }

        [Fact]
        public async Task GetsAndPostsJsonAndProtobuf()
        {
            using var server = new LoopbackServer(Answer);
            using var api = new ItemsApi(server.BaseAddress);

            Item json = await api.Get("/items/json", CancellationToken.None);
            Item proto = await api.Get("/items/proto", CancellationToken.None);
            Item postedJson = await api.Post("/items", new Item { Id = 10, Name = "json" }, MediaTypes.JsonType, CancellationToken.None);
            Item postedProto = await api.Post("/items", new Item { Id = 20, Name = "proto" }, MediaTypes.ProtobufType, CancellationToken.None);

            Assert.Equal((2, "got"), (json.Id, json.Name));
            Assert.Equal((2, "got"), (proto.Id, proto.Name));
            Assert.Equal((11, "json"), (postedJson.Id, postedJson.Name));
            Assert.Equal((21, "proto"), (postedProto.Id, postedProto.Name));
        }

        [Fact]
        public async Task FaultResponseReachesCallerWithItsFault()
        {
            using var server = new LoopbackServer(Answer);
            using var api = new ItemsApi(server.BaseAddress);

            var fault = await Assert.ThrowsAsync<WebApiFaultException<ArgumentNullFault>>(
                () => api.Get("/items/missing", CancellationToken.None));

            Assert.Equal("itemId", fault.Fault.ParamName);
        }

        [Fact]
        public async Task UnauthorizedAnswerIsRetried()
        {
            int calls = 0;
            using var server = new LoopbackServer((request, body) => ++calls == 1 ? (401, null, null) : Answer(request, body));
            using var api = new ItemsApi(server.BaseAddress);
            using var cancel = new CancellationTokenSource(5000);

            using (HttpResponseMessage response = await api.Send("/items/json", cancel.Token))
            {
                Assert.Equal(2, calls);
            }
        }

        [Fact]
        public void UnknownMediaTypeIsRefused()
        {
            Assert.Throws<UnexpectedTypeException>(() => HttpMessageExtensions.GetContent(new Item(), "text/csv"));
        }
    }
}
