/*
 * Builds the view model for a document row from its column cells and derives its checkout state
 * from them. The constructor copies the id and at once computes CheckedStatus from the
 * availability cell. It compares the checkout user with the current identity and the CheckedOutOn
 * cell with the local machine name. Later updates arrive through two separate calls.
 * UpdateColumnValues merges new values into the cell list that ColumnData exposes.
 * UpdateCheckedStatus recomputes the state from its argument alone and raises a property change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.WebApi;
using JetBrains.Annotations;
using Serilog;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// Bundles the ids, the cell list and the user identity a document row needs; null values or
    /// identity throw ArgumentNullException.
    /// </summary>
    public class DocumentRowItemViewModelInput 
    {
        public long InstanceId { get; }
        public long FolderId { get; }
        public long Id { get; }
        public IList<RowSubitemDto> Values { get; }
        public IClusterIdentityElement IdentityElement { get; }

        public DocumentRowItemViewModelInput(long instanceId, long folderId, long id, IList<RowSubitemDto> values, IClusterIdentityElement identityElement)
        {
            InstanceId = instanceId;
            FolderId = folderId;
            Id = id;
            Values = values ?? throw new ArgumentNullException(nameof(values));
            IdentityElement = identityElement ?? throw new ArgumentNullException(nameof(identityElement));
        }
    }

    /// <summary>
    /// It's a representation of Column (could be one or more).
    /// </summary>
    [IocType]
    internal class DocumentRowItemViewModel : AbstractViewModel, 
                                              IDocumentRowItemViewModel
    {
        private readonly DocumentRowItemViewModelInput _input;

        private CheckedOutState _checkedStatus;        

        public long InstanceId => _input.InstanceId;

        public long FolderId => _input.FolderId;

        /// <summary>
        /// Starts as the input's id; writing it later leaves the input unchanged.
        /// </summary>
        public long Id { get; set; }

        public IList<ICellValue> CellValue { get; } = new List<ICellValue>();

        /// <summary>
        /// Reads availability leniently: case is ignored and an unparsable value counts as
        /// Unknown, so it is not reported as checked out.
        /// </summary>
        public bool IsCheckedOut
        {
            // Evaluated from the current cells on every read, so it follows UpdateColumnValues; it
            // is false when no availability cell exists and raises no change notification.
            get
            {
                return _input.Values.Where(i => i.Column is AvailabilityColumnDefinition)
                                    .Any(i => EnumHelper.Parse(i.Value, true, Application.Availability.Unknown) == Application.Availability.CheckedOut);
            }
        }

        public IList<RowSubitemDto> ColumnData => _input.Values;

        public CheckedOutState CheckedStatus
        {
            get => _checkedStatus;
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            private set
            {
                _checkedStatus = value;

                OnPropertyChanged(nameof(CheckedStatus));
            }
        }

        public DocumentRowItemViewModel(DocumentRowItemViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));

            Id = _input.Id;

            // Throws InvalidOperationException when the cells hold no availability column, so such
            // a row cannot be constructed.
            UpdateColumnStatusImpl();
        }

        private void UpdateColumnStatusImpl()
        {
            // Matches the exact AvailabilityColumnDefinition type, so a subclass of it is not
            // found here.
            var columnStatus = _input.Values.First(i => i.Column.GetType() == typeof(AvailabilityColumnDefinition));

            // Parsing is case-sensitive and an unparsable value falls back to CheckedIn.
            switch (EnumHelper.Parse(columnStatus.Value, false, Application.Availability.CheckedIn))
            {
                case Application.Availability.CheckedOut:
                    var checkedOutByUserIdColumn = _input.Values.FirstOrDefault(i => i.Column.GetType() == typeof(CheckedOutByUserIdColumnDefinition));
                    // Holds the CheckedOutOnColumnDefinition cell; its value is compared with
                    // Environment.MachineName below.
                    var checkedOutByDeviceIdColumn = _input.Values.FirstOrDefault(i => i.Column.GetType() == typeof(CheckedOutOnColumnDefinition));
                    
                    // Both cells must exist and the user id must be non-blank and numeric; any
                    // failed check goes to the warning branch.
                    if (checkedOutByUserIdColumn != null && checkedOutByDeviceIdColumn != null && !string.IsNullOrWhiteSpace(checkedOutByUserIdColumn.Value) && TypeHelper.IsNumeric(checkedOutByUserIdColumn.Value))
                    {
                        int checkedOutByUserId = Convert.ToInt32(checkedOutByUserIdColumn.Value, System.Globalization.CultureInfo.InvariantCulture);

                        // Example: cell "42" with current UserId 42 goes on to the machine check,
                        // while UserId 7 gives CheckedOutToSomeoneElse.
                        if (_input.IdentityElement.Identity.UserId != checkedOutByUserId)
                        {
                            CheckedStatus = CheckedOutState.CheckedOutToSomeoneElse;
                        }
                        else
                        {
                            // Case is ignored, so "ws01" matches "WS01" and gives CheckedOutToMe;
                            // any other value gives CheckedOutToMeRemote.
                            CheckedStatus = checkedOutByDeviceIdColumn.Value.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase) ? CheckedOutState.CheckedOutToMe : CheckedOutState.CheckedOutToMeRemote;
                        }
                    }
                    else
                    {
                        Log.Warning($"{this}: Not sure who checked out item, expected column is missing.");

                        CheckedStatus = CheckedOutState.CheckedOutToMeRemote;
                    }                    

                    break;
                case Application.Availability.CheckedIn:
                case Application.Availability.Unknown:
                default:
                    // CheckedIn, Unknown and any other parsed value all show as CheckedIn.
                    CheckedStatus = CheckedOutState.CheckedIn;

                    break;
            }
        }

        /// <summary>
        /// Recomputes CheckedStatus from the update list only, not the stored cells, with the same
        /// rules as construction, but it matches columns with is, so subclasses count.
        /// </summary>
        public void UpdateCheckedStatus([NotNull] IList<RowSubitemDto> updatedColumns)
        {
            var columnStatus = updatedColumns.FirstOrDefault(i => i.Column is AvailabilityColumnDefinition);

            // An update without an availability cell leaves CheckedStatus untouched and raises
            // nothing.
            if (columnStatus == null)
            {
                return;
            }

            switch (EnumHelper.Parse(columnStatus.Value, false, Application.Availability.CheckedIn))
            {
                case Application.Availability.CheckedOut:
                    var checkedOutByUserIdColumn = updatedColumns.FirstOrDefault(i => i.Column is CheckedOutByUserIdColumnDefinition);
                    var checkedOutOnColumn = updatedColumns.FirstOrDefault(i => i.Column is CheckedOutOnColumnDefinition);

                    if (checkedOutByUserIdColumn != null && checkedOutOnColumn != null && !string.IsNullOrWhiteSpace(checkedOutByUserIdColumn.Value) && TypeHelper.IsNumeric(checkedOutByUserIdColumn.Value))
                    {
                        int checkedOutByUserId = Convert.ToInt32(checkedOutByUserIdColumn.Value, System.Globalization.CultureInfo.InvariantCulture);

                        if (_input.IdentityElement.Identity.UserId != checkedOutByUserId)
                        {
                            CheckedStatus = CheckedOutState.CheckedOutToSomeoneElse;
                        }
                        else
                        {
                            CheckedStatus = checkedOutOnColumn.Value.ToString().Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase) ? CheckedOutState.CheckedOutToMe : CheckedOutState.CheckedOutToMeRemote;
                        }

                        // Leaves the switch so the warning fallback below runs only when the
                        // checks failed.
                        break;
                    }    

                    // Reached when one of the two checkout columns is absent from the update or the
                    // user id is empty or not numeric.
                    Log.Warning($"{this}: Not sure who checked out item, expected column is missing.");

                    CheckedStatus = CheckedOutState.CheckedOutToMeRemote;    

                    break;
                case Application.Availability.CheckedIn:
                case Application.Availability.Unknown:
                default:     
                    CheckedStatus = CheckedOutState.CheckedIn;

                    break;
            }
        }

        /// <summary>
        /// Merges updated cells into the stored list in place: a cell with the same exact column
        /// type, and for keyword columns the same keyword Id, gets the new value, otherwise the
        /// update is appended. Example: an update for keyword Id 5 changes only the stored keyword
        /// 5 cell, or adds one. CheckedStatus is not recomputed here.
        /// </summary>
        public void UpdateColumnValues(IList<RowSubitemDto> updatedColumns)
        {
            foreach (var column in updatedColumns)
            {
                // The casts run only when both types are already equal and are
                // KeywordColumnDefinition.
                var modifyColumn = _input.Values.FirstOrDefault(existingColumn => existingColumn.Column.GetType() == column.Column.GetType() &&
                                                                                  (existingColumn.Column.GetType() != typeof(KeywordColumnDefinition) ||
                                                                                   ((KeywordColumnDefinition)existingColumn.Column).Id == ((KeywordColumnDefinition)column.Column).Id));

                if (modifyColumn != null)
                {
                    // Writes into the shared DTO, which ColumnData readers see at once; when an
                    // update repeats a column, the last one wins, because an appended cell is
                    // found by the next match.
                    modifyColumn.Value = column.Value;
                }
                else
                {
                    //we have a new column in updates, add it
                    _input.Values.Add(column);
                }
            }
        }
    }
}
