/*
 * Turns a row's stored availability number into one of the marker view models below and exposes it
 * as the cell value for a grid column. The constructor finds the row's entry for this column by
 * matching column definition types. It converts that text to a long and then to Availability, and
 * passes the result to the Value setter, which picks the marker type. For checked-out rows the
 * setter also reads the row's CheckedStatus to choose among three markers, and UpdateValue reaches
 * the same setter.
 */
using System;
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Serilog;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    #region View Models

    /// <summary>
    /// None of these classes holds data: the Value setter picks one per availability state, so the
    /// type alone tells which state the cell is in.
    /// </summary>
    public class AvailabilityUnknownViewModel : AbstractViewModel
    {
        /// <summary>
        /// Parameterless constructor required for deserialization
        /// </summary>
        public AvailabilityUnknownViewModel()
        {
        }
    }

    public class AvailabilityCheckedInViewModel : AbstractViewModel
    {
        /// <summary>
        /// Parameterless constructor required for deserialization
        /// </summary>
        public AvailabilityCheckedInViewModel()
        {
        }
    }

    public class AvailabilityCheckedOutViewModel : AbstractViewModel
    {
        /// <summary>
        /// Parameterless constructor required for deserialization
        /// </summary>
        public AvailabilityCheckedOutViewModel()
        {
        }
    }

    public class AvailabilityCheckedOutToMeViewModel : AbstractViewModel
    {
        /// <summary>
        /// Parameterless constructor required for deserialization
        /// </summary>
        public AvailabilityCheckedOutToMeViewModel()
        {
        }
    }

    public class AvailabilityCheckedOutToMeOnOtherDeviceViewModel : AbstractViewModel
    {
        /// <summary>
        /// Parameterless constructor required for deserialization
        /// </summary>
        public AvailabilityCheckedOutToMeOnOtherDeviceViewModel()
        {
        }
    }
    
    public class AvailabilityCheckedOutToOtherUserViewModel : AbstractViewModel
    {
        /// <summary>
        /// Parameterless constructor required for deserialization
        /// </summary>
        public AvailabilityCheckedOutToOtherUserViewModel()
        {
        }
    }

    public class AvailabilityLocationCheckedOutViewModel : AbstractViewModel
    {
        /// <summary>
        /// Parameterless constructor required for deserialization
        /// </summary>
        public AvailabilityLocationCheckedOutViewModel()
        {
        }
    }

    public class AvailabilityArchivedViewModel : AbstractViewModel
    {
        /// <summary>
        /// Parameterless constructor required for deserialization
        /// </summary>
        public AvailabilityArchivedViewModel()
        {
        }
    }
    #endregion

    /// <summary>
    /// Carries the column and row wrapper an availability cell is built from; both are required and
    /// checked for null.
    /// </summary>
    public class AvailabilityCellValueInput
    {
        //Constructors

        public AvailabilityCellValueInput(IGridColumnViewModel column, DataWrapper<IRowItemViewModel> rowItemWrapper)
        {
            Column = column ?? throw new ArgumentNullException(nameof(column));
            RowItemWrapper = rowItemWrapper ?? throw new ArgumentNullException(nameof(rowItemWrapper));
        }
        
        //Properties

        public IGridColumnViewModel Column { get; }

        public DataWrapper<IRowItemViewModel> RowItemWrapper { get; }
    }

    [IocType]
    public class AvailabilityCellValue : AbstractCellValue, IAvailabilityCellValue
    {
        //Fields

        private readonly AvailabilityCellValueInput _input;
        /// <summary>
        /// Backing store for RowData; the Value setter reads it to decide between the checked-out
        /// markers.
        /// </summary>
        private IRowItemViewModel _rowData;

        //Constructors

        public AvailabilityCellValue(AvailabilityCellValueInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // RowData has to be set before Value is assigned, because the CheckedOut branch of the
            // setter reads it.
            RowData = _input.RowItemWrapper.Data;
            Column = _input.Column;

            try
            {                
                // Takes the first entry whose column type equals this column's definition type;
                // with no match the string is null, and Convert.ToInt64 turns a null string into
                // 0, so the cell gets (Availability)0. A non-numeric string throws
                // FormatException, which the catch below handles.
                string value = RowData.ColumnData.Where(i => i.Column.GetType() == _input.Column.ColumnDefinition.GetType()).Select(i => i.Value).FirstOrDefault();
                Availability availability = (Availability)Convert.ToInt64(value);
                Value = availability;
            }
            catch(Exception ex)
            {
                // Both a warning and the full exception are logged, and the cell ends up holding
                // an empty string instead of a marker.
                Log.Warning($"{this}: unable to convert availabilty enum");
                Log.Error(ex.ToString());
                // This assignment sets the base value directly, bypassing the Value setter below,
                // which would try to cast an empty string to Availability.
                base.Value = string.Empty;
            }
        }

        //Properties

        public IRowItemViewModel RowData
        {
            get { return _rowData; }
            set
            {
                _rowData = value;
                OnPropertyChanged(nameof(RowData));
            }
        }

        /// <summary>
        /// Hides the base Value with 'new': reads return the base value, but only writes made
        /// through this type or through UpdateValue run the mapping, while a write through an
        /// AbstractCellValue reference goes straight to the base property.
        /// </summary>
        public new object Value
        {
            get { return base.Value; }
            set
            {
                Availability availability;

                // Numbers and numeric strings are cast directly, e.g. 3 or "3" becomes
                // (Availability)3; a boxed Availability such as CheckedIn gives the text
                // "CheckedIn", fails the parse and is unboxed by the cast in the else branch.
                if (long.TryParse(Convert.ToString(value), out var intAvailability))
                {
                    availability = (Availability)intAvailability;
                }
                else
                {
                    availability = (Availability)value;
                }

                switch (availability)
                {
                    case Availability.Unknown:
                        base.Value = new AvailabilityUnknownViewModel();
                        break;
                    case Availability.CheckedIn:
                        base.Value = new AvailabilityCheckedInViewModel();
                        break;
                    case Availability.CheckedOut:
                        // Here the row must be a DocumentRowItemViewModel or the cast throws; a
                        // CheckedStatus other than the three handled cases leaves the previous
                        // value in place.
                        var documentRowItemViewModel = (DocumentRowItemViewModel)RowData;
                        switch(documentRowItemViewModel.CheckedStatus)
                        {
                            case CheckedOutState.CheckedOutToMe:
                                base.Value = new AvailabilityCheckedOutToMeViewModel();
                                break;
                            case CheckedOutState.CheckedOutToSomeoneElse:
                                base.Value = new AvailabilityCheckedOutToOtherUserViewModel();
                                break;
                            case CheckedOutState.CheckedOutToMeRemote:
                                base.Value = new AvailabilityCheckedOutToMeOnOtherDeviceViewModel();
                                break;
                        }
                        break;
                    case Availability.LocationCheckedOut:
                        base.Value = new AvailabilityLocationCheckedOutViewModel();
                        break;
                    case Availability.Archived:
                        base.Value = new AvailabilityArchivedViewModel();
                        break;
                }

                // Raised for every assignment, including those where no case matched and
                // base.Value kept its old content.
                OnPropertyChanged(nameof(Value));
            }
        }

        //Methods

        public override void UpdateValue(object value)
        {
            // Routes updates through the hiding Value setter so they get the same availability
            // mapping as the constructor.
            Value = value;
        }
    }
}
