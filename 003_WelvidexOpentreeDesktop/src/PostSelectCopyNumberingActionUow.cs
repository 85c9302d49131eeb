/*
 * Sends the numbering values chosen for one copy action task item to the folder service. The input
 * carries the freetype, sequence and version view model lists taken from the numbering view model,
 * along with the task item, connection and token, and all of them are null-checked. The unit of
 * work finds the folder service address and opens a FolderApi. It then turns each list into a
 * dictionary keyed by format tag and posts the three dictionaries with the item's identifiers in
 * one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    class PostSelectCopyNumberingActionUowInput
    {
        public ActionInformation            ActionInformation   { get; }
        public ActionTaskItem               Item                { get; }
        public IList<IFreetypeViewModel>    Freetypes           { get; }
        public IList<ISequencesViewModel>   Sequences           { get; }
        public IList<IVersionsViewModel>    Versions            { get; }
        public IClusterModel                Connection          { get; }
        public CancellationToken            CancellationToken   { get; }


        /// <summary>
        /// Empty lists are accepted and produce empty dictionaries; only null lists are rejected.
        /// </summary>
        public PostSelectCopyNumberingActionUowInput(ActionInformation actionInformation,
                                                     ActionTaskItem item,
                                                     IList<IFreetypeViewModel>      freetypes,
                                                     IList<ISequencesViewModel>     sequences,
                                                     IList<IVersionsViewModel>      versions,
                                                     IClusterModel connection,
                                                     CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item              = item              ?? throw new ArgumentNullException(nameof(item));
            Freetypes         = freetypes         ?? throw new ArgumentNullException(nameof(freetypes));
            Sequences         = sequences         ?? throw new ArgumentNullException(nameof(sequences));
            Versions          = versions          ?? throw new ArgumentNullException(nameof(versions));
            Connection        = connection        ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [Autofac.Extras.Bootstrap.IocType]
    class PostSelectCopyNumberingActionUow : IPostSelectCopyNumberingActionUow
    {
        readonly IPostSelectCopyNumberingActionUowAggregateService _ioc;
        readonly PostSelectCopyNumberingActionUowInput input;

        public PostSelectCopyNumberingActionUow(PostSelectCopyNumberingActionUowInput input, IPostSelectCopyNumberingActionUowAggregateService ioc)
        {
            _ioc  = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            this.input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        { 
            Uri httpsAddress    = await this.input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, this.input.CancellationToken);
            using FolderApi api = new FolderApi(httpsAddress, this.input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);

            // ToDictionary throws ArgumentException if two entries share a FormatTag, and
            // ArgumentNullException on a null tag, so each list must hold distinct, non-null tags.
            // For example, freetype entries with tags A and B and values x and y become {A: x, B:
            // y}.
            Dictionary<string,string> freetypes = this.input.Freetypes.ToDictionary(i => i.FormatTag, i => i.CurrentValue);

            Dictionary<string,string> versions = this.input.Versions.ToDictionary(i => i.FormatTag, i => i.CurrentValue);

            // Each sequence's Text and Value are copied from its CurrentValue into a new
            // SequenceDto. A null CurrentValue would throw NullReferenceException here, before any
            // request is sent.
            Dictionary<string,SequenceDto> sequences = this.input.Sequences.ToDictionary(i => i.FormatTag, i => new SequenceDto() { Text = i.CurrentValue.Text, Value = i.CurrentValue.Value });

            // The api takes versions before sequences, the reverse of the input's order. The two
            // dictionaries have different value types, so a swap would not compile.
            await api.SelectCopyNumberingAction(this.input.Item.InstanceId,
                                                this.input.Item.ChildId,
                                                this.input.Item.ChildTaskId,
                                                freetypes, versions, sequences,
                                                this.input.CancellationToken);

        }
    }
    
}
