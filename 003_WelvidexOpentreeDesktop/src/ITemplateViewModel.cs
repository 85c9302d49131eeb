/*
 * Tree node view model for a template, exposing the id of its intent tree node.
 */
namespace Welvidex.Opentree.Desktop
{
    using System.Windows;
    using Application;
    using Common;
    using Core;

    public interface ITemplateViewModel : ITreeNodeViewModel
    {
        long IntentTreeNodeId { get; }
    }
}
