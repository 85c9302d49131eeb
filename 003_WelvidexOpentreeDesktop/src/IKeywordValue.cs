/*
 * A keyword value contract with a settable Id and DefinedValueId and a Validate method that
 * returns a bool.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;


namespace Welvidex.Opentree.Desktop
{
    public interface IKeywordValue
    {
        bool Validate();

        long Id { get; set; }

        long DefinedValueId { get; set; }
    }
}
