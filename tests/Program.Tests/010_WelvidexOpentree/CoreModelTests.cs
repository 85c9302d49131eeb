using System;
using System.IO;
using Autofac;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.WebApi;
using Xunit;

namespace Program.Tests.Models
{
    public class CoreModelTests
    {
        private static IContainer Build()
        {
            var builder = new ContainerBuilder();
            builder.ScanAssembly(typeof(ICoreModel).Assembly);
            return builder.Build();
        }

        [Fact]
        public void ProductClientAndServiceElements_KeepWhatIsSet()
        {
            using var container = Build();
            var model = container.Resolve<ICoreModel>();
            var id = Guid.NewGuid();

            model.Product().Initialise(id, "Explorer");
            Assert.Throws<ArgumentNullException>(() => model.Product().Initialise(Guid.NewGuid(), " "));
            model.Service().RequireSSL = false;
            model.Service().SetPortToDefault();
            model.Service().DomainName = "opentree.test";

            // The program resolves the one core model wherever it asks for it.
            var again = container.Resolve<ICoreModel>();
            Assert.Equal((id, "Explorer"), (again.Product().Id, again.Product().Name));
            Assert.Equal("http://opentree.test:80/api", again.Service().ExternalRootUri(ServiceTypeSuffix.Api));
            Assert.Equal("https://opentree.test/www", again.Service().CustomExternalRootUri(ServiceTypeSuffix.Www, 8443, false, ServiceProtocol.SecureHttp));
            Assert.Equal("http://localhost:15002/", again.Service().LocalhostRootUri);
            Assert.EndsWith(Path.Combine("Welvidex", "Explorer"), again.Client().UserDataPath);
            Assert.EndsWith(Path.Combine("Opentree", "Explorer"), again.Service().ApplicationDataPath);
            Assert.Equal("Welvidex", again.Company().Name);
        }

        [Fact]
        public void ModelRules_OneElementPerType()
        {
            using var container = Build();
            var model = container.Resolve<ICoreModel>();
            var bus = model.ServiceBus();
            bus.QueueName = "first";

            Assert.Same(bus, model.ServiceBus());
            Assert.Throws<IncorrectElementTypeException>(() => model.ContainsElement(typeof(IClusterDirectoryElement)));
            model.RemoveElementOfType<ICoreServiceBusElement>();
            Assert.Throws<ObjectNotFoundInCollectionException>(() => model.RemoveElementOfType(typeof(ICoreServiceBusElement)));
            Assert.Null(model.ServiceBus().QueueName);

            var cluster = container.Resolve<IClusterModel>();
            Assert.Throws<ClusterModelNotAuthenticatedException>(() => cluster.Identity());
            cluster.ClusterEnvironment = ClusterEnvironment.Azure;
            Assert.IsType<AzureClusterDirectoryElement>(cluster.Directory());
        }
    }
}
