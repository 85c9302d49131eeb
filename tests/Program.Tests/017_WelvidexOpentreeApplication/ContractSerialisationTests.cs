using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.WebApi;
using Xunit;

namespace Program.Tests.Application
{
    // The API clients send and read bodies with JsonSerializerConstants.Communication.WithAutoName;
    // NotificationManager reads notification payloads with TypeNameHandling.Objects; faults come
    // back through Communication.Fault. The client picks view models by the identifiers' types.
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
        public void Response_ReadBack_KeepsTheActionIdentifierType()
        {
            var sent = new GetCurrentActionResponse { Identifier = new SelectCopyNumberingActionIdentifier(), ActionType = ActionTypeDto.ClientInteractive };

            string body = JsonSerializerConstants.Communication.WithAutoName.Serialise(sent);
            var read = JsonConvert.DeserializeObject<GetCurrentActionResponse>(body, JsonSerializerConstants.Communication.WithAutoName);

            Assert.Equal(nameof(SelectCopyNumberingActionIdentifier), read.Identifier.GetType().Name);
            Assert.Equal(ActionTypeDto.ClientInteractive, read.ActionType);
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

        [Fact]
        public void Fault_ReadBackAsTheClientDoes_KeepsItsInnerFault()
        {
            Exception sent = WebApiFault.Create(new BoundReferenceValidationFailureFault(new BoundReferenceDependencyCannotBeCheckedOutFault()));

            string body = JsonConvert.SerializeObject(sent, JsonSerializerConstants.Communication.Fault);
            var read = JsonConvert.DeserializeObject(body, JsonSerializerConstants.Communication.Fault) as Exception;

            var fault = Assert.IsType<WebApiFaultException<BoundReferenceValidationFailureFault>>(read);
            Assert.IsType<BoundReferenceDependencyCannotBeCheckedOutFault>(fault.Fault.InnerFault);
        }
    }
}
