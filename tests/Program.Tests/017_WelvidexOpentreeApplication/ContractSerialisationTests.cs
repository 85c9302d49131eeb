using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.WebApi;
using Xunit;

namespace Program.Tests.Application
{
    // The API clients send and read bodies with JsonSerializerConstants.Communication.WithAutoName;
    // NotificationManager reads notification payloads with TypeNameHandling.Objects. The client
    // picks view models by the identifiers' types.
    public class ContractSerialisationTests
    {
        [Fact]
        public void Request_SentAsDocumentsApiSendsIt_KeepsItsPolymorphicItems()
        {
            var sent = new SelectExportFilesActionPostRequest
            {
                CurrentView = Guid.NewGuid(),
                ColumnDisplayNames = new List<ColumnDisplayName> { new ColumnDisplayName { ColumnDefinition = new StageColumnDefinition(40), DisplayName = "Stage" } },
                EnumDisplayNames = new List<IEnumDisplayName> { new EnumDisplayName<Availability> { EnumValue = Availability.CheckedOut, DisplayName = "Checked Out" } }
            };

            string body = JsonSerializerConstants.Communication.WithAutoName.GetContent(sent).ReadAsStringAsync().Result;
            var read = JsonConvert.DeserializeObject<SelectExportFilesActionPostRequest>(body, JsonSerializerConstants.Communication.WithAutoName);

            Assert.Equal(sent.CurrentView, read.CurrentView);
            Assert.Equal(40, Assert.IsType<StageColumnDefinition>(Assert.Single(read.ColumnDisplayNames).ColumnDefinition).Width);
            Assert.Equal(Availability.CheckedOut, Assert.IsType<EnumDisplayName<Availability>>(Assert.Single(read.EnumDisplayNames)).EnumValue);
        }

        [Fact]
        public void Notification_ReadAsNotificationManagerDoes_KeepsItsTypes()
        {
            var sent = new TaskProgressedNotification { UserTaskId = Guid.NewGuid(), ChildType = ChildType.Document, ActionIdentifier = new StartCheckinActionIdentifier() };

            string payload = JsonConvert.SerializeObject(sent, JsonSerializerConstants.Communication.WithObjectName);
            object read = JsonConvert.DeserializeObject(payload, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects });

            var notification = Assert.IsType<TaskProgressedNotification>(read);
            Assert.Equal(sent.UserTaskId, notification.UserTaskId);
            Assert.IsType<StartCheckinActionIdentifier>(notification.ActionIdentifier);
        }
    }
}
