/*
 * Defines one grid column view model per column kind, each paired with an input class that carries
 * its typed column definition, plus an exception type for unknown rows. Each column is built from
 * an aggregate service and its input, copies the definition's Width and sets Render dispatcher
 * priority. Its DisplayName either asks StringTranslatorCs for a localised header using a fixed
 * text and a distinct key, or returns an empty string. ConvertImpl receives a row wrapper and
 * looks in that row's CellValue list for a cell this column stored earlier. If none is found, it
 * creates one through the aggregate service and appends it. The row's list is therefore shared
 * state: each column adds to it once and reuses its entry on every later conversion of that row.
 */
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Nito.AsyncEx;


namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    // ============================================================================================================

    [IocType]
    internal class ParentFolderIdColumnViewModel : AbstractColumnViewModel, IParentFolderIdColumnViewModel
    {
        // ---------------------------------------------------------------------------------------------------------

        private readonly IParentFolderIdColumnViewModelAggregateService _ioc;
        /// <summary>
        /// Both fields are assigned once in the constructor and never replaced. _ioc is the factory
        /// for cell values, and _input supplies the definition behind ColumnDefinition and Width.
        /// </summary>
        private readonly ParentFolderIdColumnViewModelInput             _input;

        // ---------------------------------------------------------------------------------------------------------

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <summary>
        /// The header is not cached. Every read of DisplayName calls the translator again and
        /// returns a fresh result.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Starts as null and is filled through the ref parameter. The getter returns
                // whatever the call leaves in it.
                string localised = null;
                // The English text, the key and the CommandLine translator id, cast to long, go
                // together. Each named column in this file passes its own key, so no two columns
                // share a lookup.
                StringTranslatorCs.StaticTranslateStringFromMdb("Parent Folder Id", "C282", (long)TranslatorId.CommandLine, ref localised);
                return localised;
            }
        }

        // ---------------------------------------------------------------------------------------------------------

        public ParentFolderIdColumnViewModel(IParentFolderIdColumnViewModelAggregateService ioc, ParentFolderIdColumnViewModelInput input)
        {
            // A null service or input fails here, at construction, rather than later in a property
            // read or inside ConvertImpl, where _ioc and _input are used without checks.
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Width is read from the definition once. This class never reads the definition's
            // Width again, so later changes there do not reach the column.
            Width              = _input.ColumnDefinition.Width;
            // Sets the inherited DispatcherPriority to Render. Every column constructor in this
            // file makes the same choice.
            DispatcherPriority = DispatcherPriority.Render;
        }

        // ---------------------------------------------------------------------------------------------------------

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The explicit cast throws InvalidCastException when value is not a
            // DataWrapper<IRowItemViewModel>, and a null value fails as soon as Data is read. The
            // row view model in Data owns the CellValue list searched below.
            var wrapper = (DataWrapper<IRowItemViewModel>)value;

            // get the ICellValue or create one if it doesn't exist already
            var cellValue = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();

            // The lookup matches only cells of type ISimpleTextCellValue whose Column is this very
            // column instance. A column that is equal but a distinct object does not match
            // and gets its own cell. If several match, the first one in the row's list wins.
            if (cellValue == null)
            {
                // The input pairs this column with the row wrapper. For the lookup above to find
                // the cell next time, the created cell's Column has to be this same instance.
                cellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                // Storing the cell in the row's list is what lets the next conversion of this row
                // and column reuse it. Without this step, every conversion would build a fresh
                // cell.
                wrapper.Data.CellValue.Add(cellValue);
            }

            // The result is the cell object itself, not display text. The first conversion of a
            // row returns the new cell; later ones return the stored cell.
            return cellValue;
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    internal class PathColumnViewModelInput
    {
        // ---------------------------------------------------------------------------------------------------------

        public PathColumnDefinition ColumnDefinition { get; }

        // ---------------------------------------------------------------------------------------------------------

        public PathColumnViewModelInput(PathColumnDefinition columnDefinition)
        {
            // Rejecting null here lets PathColumnViewModel read ColumnDefinition and Width from
            // its input without further checks.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    [IocType]
    internal class PathColumnViewModel : AbstractColumnViewModel, IPathColumnViewModel
    {
        // ---------------------------------------------------------------------------------------------------------

        private readonly IPathColumnViewModelAggregateService _ioc;
        /// <summary>
        /// Set once at construction. _input holds the PathColumnDefinition that this column exposes
        /// through the base ColumnDefinition type.
        /// </summary>
        private readonly PathColumnViewModelInput             _input;

        // ---------------------------------------------------------------------------------------------------------

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <summary>
        /// Returns the localised header for this column. As with the other translated headers, the
        /// lookup runs on every read.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string localised = null;
                // The text and key are fixed for this column. The translator's answer arrives only
                // through the ref argument.
                StringTranslatorCs.StaticTranslateStringFromMdb("Path", "C283", (long)TranslatorId.CommandLine, ref localised);
                return localised;
            }
        }

        // ---------------------------------------------------------------------------------------------------------

        public PathColumnViewModel(IPathColumnViewModelAggregateService ioc, PathColumnViewModelInput input)
        {
            // Either argument being null throws ArgumentNullException naming that parameter,
            // before any field is read.
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Example: a definition whose Width is 120 gives this column an initial Width of 120,
            // taken at construction.
            Width              = _input.ColumnDefinition.Width;
            DispatcherPriority = DispatcherPriority.Render;
        }

        // ---------------------------------------------------------------------------------------------------------

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The wrapper's Data is the row view model. Its CellValue list can hold cells of
            // several types for several columns at once.
            var wrapper = (DataWrapper<IRowItemViewModel>)value;

            // get the ICellValue or create one if it doesn't exist already
            var cellValue = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();

            // No cell yet exists for this column in this row. Only text cells tied to this exact
            // column instance count.
            if (cellValue == null)
            {
                // The cell is created by _ioc rather than constructed here. This column supplies
                // only the SimpleTextCellValueInput.
                cellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                // Appending right after creation leaves one text cell per column per row for later
                // lookups to find.
                wrapper.Data.CellValue.Add(cellValue);
            }

            // Callers receive the ISimpleTextCellValue typed as object, which is what
            // ConvertImpl's signature returns.
            return cellValue;
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    internal class ReferenceColumnViewModelInput
    {
        // ---------------------------------------------------------------------------------------------------------

        public ReferenceColumnDefinition ColumnDefinition { get; }

        // ---------------------------------------------------------------------------------------------------------

        public ReferenceColumnViewModelInput(ReferenceColumnDefinition columnDefinition)
        {
            // The definition must not be null. The column reads its Width from it.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    [IocType]
    internal class ReferenceColumnViewModel : AbstractColumnViewModel, IReferenceColumnViewModel
    {
        // ---------------------------------------------------------------------------------------------------------

        private readonly IReferenceColumnViewModelAggregateService _ioc;
        /// <summary>
        /// _input holds the ReferenceColumnDefinition. Like the other inputs in this file, it
        /// guarantees that definition is not null.
        /// </summary>
        private readonly ReferenceColumnViewModelInput             _input;

        // ---------------------------------------------------------------------------------------------------------

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <summary>
        /// Gives the header through the translator on each access; no value is kept between reads.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string localised = null;
                // The reference column has its own key, distinct from every other column's in this
                // file.
                StringTranslatorCs.StaticTranslateStringFromMdb("Reference", "C284", (long)TranslatorId.CommandLine, ref localised);
                return localised;
            }
        }

        // ---------------------------------------------------------------------------------------------------------

        public ReferenceColumnViewModel(IReferenceColumnViewModelAggregateService ioc, ReferenceColumnViewModelInput input)
        {
            // Both dependencies are mandatory, and the null checks run before Width is read from
            // the input.
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The width is taken from the ReferenceColumnDefinition once, here.
            Width              = _input.ColumnDefinition.Width;
            // Render priority matches every other column in this file.
            DispatcherPriority = DispatcherPriority.Render;
        }

        // ---------------------------------------------------------------------------------------------------------

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value of the wrong type raises InvalidCastException at this cast, before the row
            // list is touched.
            var wrapper = (DataWrapper<IRowItemViewModel>)value;

            // get the ICellValue or create one if it doesn't exist already
            var cellValue = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();

            // Example: the row list holds a date cell and a text cell whose Column is the Path
            // column. Filtering to text cells leaves the Path cell, its Column is not this
            // instance, so the result is null, a new cell is created and the list grows to three
            // entries.
            if (cellValue == null)
            {
                // Creation is deferred until a row is actually converted for this column, so rows
                // never converted here get no reference cell.
                cellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                // From this point, later conversions of the same row find this cell and return it
                // unchanged.
                wrapper.Data.CellValue.Add(cellValue);
            }

            // Returns either the reused cell or the one just added.
            return cellValue;
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    internal class ReferenceVersionColumnViewModelInput
    {
        // ---------------------------------------------------------------------------------------------------------

        public ReferenceVersionColumnDefinition ColumnDefinition { get; }

        // ---------------------------------------------------------------------------------------------------------

        public ReferenceVersionColumnViewModelInput(ReferenceVersionColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    [IocType]
    internal class ReferenceVersionColumnViewModel : AbstractColumnViewModel, IReferenceVersionColumnViewModel
    {
        // ---------------------------------------------------------------------------------------------------------

        private readonly IReferenceVersionColumnViewModelAggregateService _ioc;
        /// <summary>
        /// _input holds the ReferenceVersionColumnDefinition. Its Width is the only thing the
        /// constructor reads from it.
        /// </summary>
        private readonly ReferenceVersionColumnViewModelInput             _input;

        // ---------------------------------------------------------------------------------------------------------

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <summary>
        /// The header is always an empty string. No translator call is made, unlike the columns
        /// with named headers in this file.
        /// </summary>
        public string DisplayName { get { return string.Empty; } }

        // ---------------------------------------------------------------------------------------------------------

        public ReferenceVersionColumnViewModel(IReferenceVersionColumnViewModelAggregateService ioc, ReferenceVersionColumnViewModelInput input)
        {
            // The null checks apply even though DisplayName needs neither dependency. ConvertImpl
            // uses _ioc, and the constructor reads Width through _input.
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Width comes from the definition as in the other columns, so the blank header does
            // not affect sizing.
            Width              = _input.ColumnDefinition.Width;
            // Render priority, set the same way as in every column constructor here.
            DispatcherPriority = DispatcherPriority.Render;
        }

        // ---------------------------------------------------------------------------------------------------------

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast expects the row wrapper, and the row's CellValue list is searched next.
            var wrapper = (DataWrapper<IRowItemViewModel>)value;

            // get the ICellValue or create one if it doesn't exist already
            var cellValue = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();

            // Lookup is by reference to this column, so each column keeps its own
            // cell per row.
            if (cellValue == null)
            {
                // A simple text cell is created for this column even though its header is empty.
                cellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                // Once stored, the cell is found again by the identity lookup on each later
                // conversion.
                wrapper.Data.CellValue.Add(cellValue);
            }

            // The cell returned here is the one now held in the row's list.
            return cellValue;
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    internal class SourceNameColumnViewModelInput
    {
        // ---------------------------------------------------------------------------------------------------------

        public SourceNameColumnDefinition ColumnDefinition { get; }

        // ---------------------------------------------------------------------------------------------------------

        public SourceNameColumnViewModelInput(SourceNameColumnDefinition columnDefinition)
        {
            // Null is refused so that SourceNameColumnViewModel can rely on a definition being
            // present.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    [IocType]
    internal class SourceNameColumnViewModel : AbstractColumnViewModel, ISourceNameColumnViewModel
    {
        // ---------------------------------------------------------------------------------------------------------

        private readonly ISourceNameColumnViewModelAggregateService _ioc;
        /// <summary>
        /// _input holds the SourceNameColumnDefinition behind ColumnDefinition and the initial
        /// Width.
        /// </summary>
        private readonly SourceNameColumnViewModelInput             _input;

        // ---------------------------------------------------------------------------------------------------------

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <summary>
        /// Looks up the localised header text on every read, passing the fixed text and key below.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string localised = null;
                // Only the ref argument carries the result back, and the getter returns it as is.
                StringTranslatorCs.StaticTranslateStringFromMdb("Source Name", "C285", (long)TranslatorId.CommandLine, ref localised);
                return localised;
            }
        }

        // ---------------------------------------------------------------------------------------------------------

        public SourceNameColumnViewModel(ISourceNameColumnViewModelAggregateService ioc, SourceNameColumnViewModelInput input)
        {
            // Null arguments are rejected immediately with ArgumentNullException.
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Copies the definition's Width into the inherited Width once.
            Width              = _input.ColumnDefinition.Width;
            // Render priority, consistent with the rest of this file.
            DispatcherPriority = DispatcherPriority.Render;
        }

        // ---------------------------------------------------------------------------------------------------------

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast is unchecked apart from the runtime type test, so a wrong value type throws
            // rather than returning null.
            var wrapper = (DataWrapper<IRowItemViewModel>)value;

            // get the ICellValue or create one if it doesn't exist already
            var cellValue = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();

            // Only an existing text cell for this exact column instance is reused.
            if (cellValue == null)
            {
                // Builds the missing text cell from this column and the current row wrapper
                // through the aggregate service.
                cellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                // Adding to the row's list makes this cell part of the row's state, which is
                // shared with the other columns' cells.
                wrapper.Data.CellValue.Add(cellValue);
            }

            // Returns the cell for this column and row.
            return cellValue;
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    internal class StageColumnViewModelInput
    {
        // ---------------------------------------------------------------------------------------------------------

        public StageColumnDefinition ColumnDefinition { get; }

        // ---------------------------------------------------------------------------------------------------------

        public StageColumnViewModelInput(StageColumnDefinition columnDefinition)
        {
            // Throws ArgumentNullException for a null definition, so StageColumnViewModel never
            // sees one.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    [IocType]
    internal class StageColumnViewModel : AbstractColumnViewModel, IStageColumnViewModel
    {
        // ---------------------------------------------------------------------------------------------------------

        private readonly IStageColumnViewModelAggregateService _ioc;
        /// <summary>
        /// _input holds the StageColumnDefinition, read for ColumnDefinition and once for Width.
        /// </summary>
        private readonly StageColumnViewModelInput             _input;

        // ---------------------------------------------------------------------------------------------------------

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <summary>
        /// The header is resolved through the translator each time it is read.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string localised = null;
                // Uses this column's own fixed text and key with the CommandLine translator id.
                StringTranslatorCs.StaticTranslateStringFromMdb("Stage", "C286", (long)TranslatorId.CommandLine, ref localised);
                return localised;
            }
        }

        // ---------------------------------------------------------------------------------------------------------

        public StageColumnViewModel(IStageColumnViewModelAggregateService ioc, StageColumnViewModelInput input)
        {
            // Requires both the aggregate service and the input; null for either fails
            // construction.
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The width is read from the definition at construction and not again.
            Width              = _input.ColumnDefinition.Width;
            // Sets Render priority as every other column constructor here does.
            DispatcherPriority = DispatcherPriority.Render;
        }

        // ---------------------------------------------------------------------------------------------------------

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The wrapper's Data gives access to the row's list of cells.
            var wrapper = (DataWrapper<IRowItemViewModel>)value;

            // get the ICellValue or create one if it doesn't exist already
            var cellValue = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();

            // A null result means this row has no text cell yet whose Column is this exact
            // instance.
            if (cellValue == null)
            {
                // Delegates creation to _ioc, passing this column and the row wrapper.
                cellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                // Stores the new cell so that repeated conversions of the row reuse it instead of
                // adding duplicates.
                wrapper.Data.CellValue.Add(cellValue);
            }

            // Returns the cell found or created above.
            return cellValue;
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    internal class StageDateColumnViewModelInput
    {
        // ---------------------------------------------------------------------------------------------------------

        public StageDateColumnDefinition ColumnDefinition { get; }

        // ---------------------------------------------------------------------------------------------------------

        public StageDateColumnViewModelInput(StageDateColumnDefinition columnDefinition)
        {
            // Refuses a null StageDateColumnDefinition, keeping the column's Width read safe.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    [IocType]
    internal class StageDateColumnViewModel : AbstractColumnViewModel, IStageDateColumnViewModel
    {
        // ---------------------------------------------------------------------------------------------------------

        private readonly IStageDateColumnViewModelAggregateService _ioc;
        /// <summary>
        /// _input holds the StageDateColumnDefinition, which this column exposes as its
        /// ColumnDefinition.
        /// </summary>
        private readonly StageDateColumnViewModelInput             _input;

        // ---------------------------------------------------------------------------------------------------------

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <summary>
        /// Returns the translated header for this date column, looked up on each read.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string localised = null;
                // Fixed text and a key that differ from every other column's here.
                StringTranslatorCs.StaticTranslateStringFromMdb("Stage Date", "C287", (long)TranslatorId.CommandLine, ref localised);
                return localised;
            }
        }

        // ---------------------------------------------------------------------------------------------------------

        public StageDateColumnViewModel(IStageDateColumnViewModelAggregateService ioc, StageDateColumnViewModelInput input)
        {
            // Either null argument throws before any other state is set.
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Width comes from the StageDateColumnDefinition, copied once.
            Width              = _input.ColumnDefinition.Width;
            // Render priority, as in the other columns.
            DispatcherPriority = DispatcherPriority.Render;
        }

        // ---------------------------------------------------------------------------------------------------------

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The wrapper is cast the same way as in the text columns; only the cell type differs
            // below.
            var wrapper = (DataWrapper<IRowItemViewModel>)value;

            // get the ICellValue or create one if it doesn't exist already
            var cellValue = wrapper.Data.CellValue.OfType<IDateCellValue>().Where(i => i.Column == this).FirstOrDefault();

            // The lookup here filters IDateCellValue. A text cell stored for this same column
            // would not be found, and a date cell would be added beside it.
            if (cellValue == null)
            {
                // DateCellValueInput takes the place of the simple text input used by most columns
                // in this file. StageDate and VersionDate are the only columns that create date
                // cells.
                cellValue = _ioc.CreateCellValue(new DateCellValueInput(this, wrapper));
                // The date cell joins the row's list, so the next conversion finds it through the
                // IDateCellValue filter.
                wrapper.Data.CellValue.Add(cellValue);
            }

            // Returns the date cell typed as object.
            return cellValue;
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    internal class SupersededColumnViewModelInput
    {
        // ---------------------------------------------------------------------------------------------------------

        public SupersededColumnDefinition ColumnDefinition { get; }

        // ---------------------------------------------------------------------------------------------------------

        public SupersededColumnViewModelInput(SupersededColumnDefinition columnDefinition)
        {
            // A null SupersededColumnDefinition is rejected with ArgumentNullException.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    [IocType]
    internal class SupersededColumnViewModel : AbstractColumnViewModel, ISupersededColumnViewModel
    {
        // ---------------------------------------------------------------------------------------------------------

        private readonly ISupersededColumnViewModelAggregateService _ioc;
        /// <summary>
        /// _input holds the SupersededColumnDefinition, used for ColumnDefinition and the initial
        /// Width.
        /// </summary>
        private readonly SupersededColumnViewModelInput             _input;

        // ---------------------------------------------------------------------------------------------------------

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <summary>
        /// Always returns an empty string, so this column shows no header text and makes no
        /// translator call.
        /// </summary>
        public string DisplayName { get { return string.Empty; } }

        // ---------------------------------------------------------------------------------------------------------

        public SupersededColumnViewModel(ISupersededColumnViewModelAggregateService ioc, SupersededColumnViewModelInput input)
        {
            // Both dependencies are checked for null before use.
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The width is copied from the definition at construction.
            Width              = _input.ColumnDefinition.Width;
            // Render priority, the same as in every other column.
            DispatcherPriority = DispatcherPriority.Render;
        }

        // ---------------------------------------------------------------------------------------------------------

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Casts the binding value to the row wrapper that holds the row view model.
            var wrapper = (DataWrapper<IRowItemViewModel>)value;

            // get the ICellValue or create one if it doesn't exist already
            var cellValue = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();

            // Only a text cell that references this exact column counts as existing.
            if (cellValue == null)
            {
                // The missing text cell is created through _ioc with this column and the row
                // wrapper.
                cellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                // Storing the cell keeps it for every later conversion of this row.
                wrapper.Data.CellValue.Add(cellValue);
            }

            // Returns the stored or newly added cell.
            return cellValue;
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    internal class TemplateColumnViewModelInput
    {
        // ---------------------------------------------------------------------------------------------------------

        public TemplateColumnDefinition ColumnDefinition { get; }

        // ---------------------------------------------------------------------------------------------------------

        public TemplateColumnViewModelInput(TemplateColumnDefinition columnDefinition)
        {
            // Throws for a null TemplateColumnDefinition so the column always has a definition to
            // read.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    [IocType]
    internal class TemplateColumnViewModel : AbstractColumnViewModel, ITemplateColumnViewModel
    {
        // ---------------------------------------------------------------------------------------------------------

        private readonly ITemplateColumnViewModelAggregateService _ioc;
        /// <summary>
        /// _input holds the TemplateColumnDefinition behind ColumnDefinition and Width.
        /// </summary>
        private readonly TemplateColumnViewModelInput             _input;

        // ---------------------------------------------------------------------------------------------------------

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <summary>
        /// Produces the localised header on each read by calling the translator.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string localised = null;
                // Passes this column's fixed text and key; the result comes back through the ref
                // argument.
                StringTranslatorCs.StaticTranslateStringFromMdb("Template", "C288", (long)TranslatorId.CommandLine, ref localised);
                return localised;
            }
        }

        // ---------------------------------------------------------------------------------------------------------

        public TemplateColumnViewModel(ITemplateColumnViewModelAggregateService ioc, TemplateColumnViewModelInput input)
        {
            // Null for either argument throws ArgumentNullException.
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Copies the Width from the definition once.
            Width              = _input.ColumnDefinition.Width;
            // Render priority, as set by all columns here.
            DispatcherPriority = DispatcherPriority.Render;
        }

        // ---------------------------------------------------------------------------------------------------------

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A wrong value type throws InvalidCastException here.
            var wrapper = (DataWrapper<IRowItemViewModel>)value;

            // get the ICellValue or create one if it doesn't exist already
            var cellValue = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();

            // Null means the row has no text cell tied to this exact column instance.
            if (cellValue == null)
            {
                // Creates the text cell through the aggregate service, pairing this column with
                // the current row.
                cellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                // Appending makes the cell visible to later lookups for the same row.
                wrapper.Data.CellValue.Add(cellValue);
            }

            // Returns the cell found or created.
            return cellValue;
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    internal class VersionColumnViewModelInput
    {
        // ---------------------------------------------------------------------------------------------------------

        public VersionColumnDefinition ColumnDefinition { get; }

        // ---------------------------------------------------------------------------------------------------------

        public VersionColumnViewModelInput(VersionColumnDefinition columnDefinition)
        {
            // A null VersionColumnDefinition is refused at construction.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    [IocType]
    internal class VersionColumnViewModel : AbstractColumnViewModel, IVersionColumnViewModel
    {
        // ---------------------------------------------------------------------------------------------------------

        private readonly IVersionColumnViewModelAggregateService _ioc;
        /// <summary>
        /// _input holds the VersionColumnDefinition, read for ColumnDefinition and the initial
        /// Width.
        /// </summary>
        private readonly VersionColumnViewModelInput             _input;

        // ---------------------------------------------------------------------------------------------------------

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <summary>
        /// Fetches the translated header on every access.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string localised = null;
                // This column's own fixed text and key, with the CommandLine translator id.
                StringTranslatorCs.StaticTranslateStringFromMdb("Version", "C289", (long)TranslatorId.CommandLine, ref localised);
                return localised;
            }
        }

        // ---------------------------------------------------------------------------------------------------------

        public VersionColumnViewModel(IVersionColumnViewModelAggregateService ioc, VersionColumnViewModelInput input)
        {
            // Both arguments are required and checked before use.
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The width is read once from the definition.
            Width              = _input.ColumnDefinition.Width;
            // Render priority, matching the other constructors.
            DispatcherPriority = DispatcherPriority.Render;
        }

        // ---------------------------------------------------------------------------------------------------------

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Casts the binding value to the row wrapper that carries the row's cell list.
            var wrapper = (DataWrapper<IRowItemViewModel>)value;

            // get the ICellValue or create one if it doesn't exist already
            var cellValue = wrapper.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();

            // Lookup is by column identity, so each column gets its own cell on each row.
            if (cellValue == null)
            {
                // A missing cell is created through _ioc with a SimpleTextCellValueInput for this
                // column and row.
                cellValue = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, wrapper));
                // Adding the cell here stops later conversions from creating another one.
                wrapper.Data.CellValue.Add(cellValue);
            }

            // Returns the cell for this column and row.
            return cellValue;
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    public class VersionDateColumnViewModelInput
    {
        // ---------------------------------------------------------------------------------------------------------

        public VersionDateColumnDefinition ColumnDefinition { get; }

        // ---------------------------------------------------------------------------------------------------------

        public VersionDateColumnViewModelInput(VersionDateColumnDefinition columnDefinition)
        {
            // This input class is declared public while the other inputs here are internal. It
            // still rejects a null definition the same way.
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    [IocType]
    internal class VersionDateColumnViewModel : AbstractColumnViewModel, IVersionDateColumnViewModel
    {
        // ---------------------------------------------------------------------------------------------------------

        private readonly IVersionDateColumnViewModelAggregateService _ioc;
        /// <summary>
        /// _input holds the VersionDateColumnDefinition behind ColumnDefinition and Width.
        /// </summary>
        private readonly VersionDateColumnViewModelInput             _input;

        // ---------------------------------------------------------------------------------------------------------

        public ColumnDefinition ColumnDefinition => _input.ColumnDefinition;

        /// <summary>
        /// Returns the translated header for this date column, fetched on each read.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string localised = null;
                // Fixed text and its distinct key for this column.
                StringTranslatorCs.StaticTranslateStringFromMdb("Version Date", "C290", (long)TranslatorId.CommandLine, ref localised);
                return localised;
            }
        }

        // ---------------------------------------------------------------------------------------------------------

        public VersionDateColumnViewModel(IVersionDateColumnViewModelAggregateService ioc, VersionDateColumnViewModelInput input)
        {
            // Null for either argument throws ArgumentNullException at construction.
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Copies the definition's Width once, at construction.
            Width              = _input.ColumnDefinition.Width;
            // Render priority, like every column in this file.
            DispatcherPriority = DispatcherPriority.Render;
        }

        // ---------------------------------------------------------------------------------------------------------

        public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Casts the value to the row wrapper; a null value fails when Data is read below.
            var wrapper = (DataWrapper<IRowItemViewModel>)value;

            // get the ICellValue or create one if it doesn't exist already
            var cellValue = wrapper.Data.CellValue.OfType<IDateCellValue>().Where(i => i.Column == this).FirstOrDefault();

            // Only an IDateCellValue whose Column is this instance counts, so a text cell for this
            // column would not stop a new date cell from being created.
            if (cellValue == null)
            {
                // Builds the date cell through _ioc from a DateCellValueInput for this column and
                // row.
                cellValue = _ioc.CreateCellValue(new DateCellValueInput(this, wrapper));
                // The stored date cell is reused on later conversions of the same row.
                wrapper.Data.CellValue.Add(cellValue);
            }

            // Returns the date cell typed as object.
            return cellValue;
        }

        // ---------------------------------------------------------------------------------------------------------
    }

    // ============================================================================================================

    [Serializable]
    public class UnknownRowTypeException : Exception
    {
        // -----------------------------------------------------------------------------------------------------

        public UnknownRowTypeException() : base(string.Empty)
        {
        }

        // -----------------------------------------------------------------------------------------------------

        public UnknownRowTypeException(string message) : base(message)
        {
        }

        // -----------------------------------------------------------------------------------------------------

        public UnknownRowTypeException(string message, Exception innerException)
                        : base(message, innerException)
        {
        }

        // -----------------------------------------------------------------------------------------------------

        protected UnknownRowTypeException(SerializationInfo info, StreamingContext context)
                        : base(info, context)
        {
            // Runs when the exception is deserialized. The base constructor has already been
            // called with info before this check.
            if (info == null)
            {
                // A null info is reported as ArgumentNullException naming the parameter.
                throw new ArgumentNullException(nameof(info));
            }
        }

        // -----------------------------------------------------------------------------------------------------

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The LinkDemand attribute above requires the immediate caller to hold the
            // SerializationFormatter permission. The null check runs before the base call writes
            // into info.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // Only the base Exception state is written. This type declares no fields of its own,
            // so there is nothing further to save.
            base.GetObjectData(info, context);
        }

        // -----------------------------------------------------------------------------------------------------
    }
}
