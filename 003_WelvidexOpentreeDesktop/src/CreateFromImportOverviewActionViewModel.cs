/*
 * Overview action view model for the create-from-import step, which only exposes the action
 * information and task item it was given; its Initialise and OnNext complete immediately.
 */
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
  /// <summary>
  /// Overview actions are looked up by the action identifier's type name, so this registration
  /// serves identifiers whose type has this name.
  /// </summary>
  [IocType(Key = "CreateFromImportActionIdentifier")]
  class CreateFromImportOverviewActionViewModel : AbstractViewModel, ICreateFromImportOverviewActionViewModel
  {
    private readonly OverviewActionViewModelInput _input;

    /// <inheritdoc />
    public ActionInformation ActionInformation => _input.ActionInformation;

    /// <inheritdoc />
    public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

    public CreateFromImportOverviewActionViewModel(OverviewActionViewModelInput input)
    {
      _input = input ?? throw new System.ArgumentNullException(nameof(input));
    }

    /// <inheritdoc />
    public Task Initialise()
    {
      return Task.CompletedTask;
    }

    /// <inheritdoc />
    public Task OnNext()
    {
      return Task.CompletedTask;
    }
  }
}
