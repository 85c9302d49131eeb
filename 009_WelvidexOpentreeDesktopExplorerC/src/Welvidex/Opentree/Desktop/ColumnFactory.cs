/*
 * Turns a column definition into one or more grid column view models. CreateColumn special-cases
 * NameColumnDefinition, which becomes an icon column followed by a name column. Every other
 * definition goes through CreateColumnImpl, which picks a factory by the runtime type's short name
 * and wraps the definition in that column kind's input type. Each view model comes from a factory
 * method on the injected aggregate service, and an unrecognised definition type throws
 * NotImplementedException, so each new column kind needs both a case here and a matching factory.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop
{
    [IocType(InstanceScope.PerLifetime)]
    internal class ColumnFactory : IColumnFactory
    {
        /// <summary>
        /// Holds one factory method per column kind; adding a column kind means adding a method
        /// there and a case below.
        /// </summary>
        private readonly IColumnFactoryAggregateService _ioc;

        /// <summary>
        /// A null aggregate service throws at construction, so every later factory call can rely on
        /// it being present.
        /// </summary>
        public ColumnFactory(IColumnFactoryAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        }

        /// <summary>
        /// Returns an array, so the list is fixed-size. A caller building a grid from several
        /// definitions gets more columns than definitions: a Name and a Version definition give
        /// three columns, Icon, Name and Version.
        /// </summary>
        public IList<IGridColumnViewModel> CreateColumn(ColumnDefinition column)
        {
            // A null definition throws before any view model is created.
            if (column == null)
            {
                throw new ArgumentNullException(nameof(column));
            }

            // The is test also matches subclasses of NameColumnDefinition, unlike the exact name
            // match in CreateColumnImpl.
            if (column is NameColumnDefinition contents)
            {
                // The icon view model comes first and the name view model second, and both receive
                // the same definition.
                return new IGridColumnViewModel[]
                {
                    _ioc.CreateIconColumnViewModel(new IconColumnViewModelInput(contents)),
                    _ioc.CreateNameColumnViewModel(new NameColumnViewModelInput(contents))
                };
            }

            // Every other definition yields a single-element array.
            return new IGridColumnViewModel[] { CreateColumnImpl(column) };
        }

        /// <summary>
        /// NameColumnDefinition has no case here; it only reaches this method through CreateColumn,
        /// which handles it before calling in.
        /// </summary>
        private IGridColumnViewModel CreateColumnImpl(ColumnDefinition column)
        {
            if (column == null)
            {
                throw new ArgumentNullException(nameof(ColumnDefinition));
            }

            // The match uses the unqualified runtime type name. A subclass of a listed definition
            // therefore has a different name and falls to default, and the namespace is not
            // compared. nameof yields constant strings, so a repeated case label would not
            // compile.
            switch (column.GetType().Name)
            {
                // Each case casts with as to the type whose name matched and passes it to the
                // input of the same kind; when a case is copied, the cast type, the input type and
                // the factory must be changed together.
                case nameof(DescriptionColumnDefinition):
                    return _ioc.CreateDescriptionColumnViewModel(new DescriptionColumnViewModelInput(column as DescriptionColumnDefinition));
                case nameof(FileTypeColumnDefinition):
                    return _ioc.CreateFileTypeColumnViewModel(new FileTypeColumnViewModelInput(column as FileTypeColumnDefinition));
                case nameof(AvailabilityColumnDefinition):
                    return _ioc.CreateAvailabilityColumnViewModel(new AvailabilityColumnViewModelInput(column as AvailabilityColumnDefinition));
                // ReferenceColumnDefinition and ReferenceVersionColumnDefinition are separate
                // cases; equality on the whole name keeps them apart.
                case nameof(ReferenceColumnDefinition):
                    return _ioc.CreateReferenceColumnViewModel(new ReferenceColumnViewModelInput(column as ReferenceColumnDefinition));
                // The creator, editor, checked-out, version, stage and coordinator kinds each have
                // a separate date case mapped to its own date view model.
                case nameof(CreatorColumnDefinition):
                    return _ioc.CreateCreatorColumnViewModel(new CreatorColumnViewModelInput(column as CreatorColumnDefinition));
                case nameof(CreatorDateColumnDefinition):
                    return _ioc.CreateCreatorDateColumnViewModel(new CreatorDateColumnViewModelInput(column as CreatorDateColumnDefinition));
                case nameof(EditorColumnDefinition):
                    return _ioc.CreateEditorColumnViewModel(new EditorColumnViewModelInput(column as EditorColumnDefinition));
                case nameof(EditorDateColumnDefinition):
                    return _ioc.CreateEditorDateColumnViewModel(new EditorDateColumnViewModelInput(column as EditorDateColumnDefinition));
                // Four checked-out kinds are handled separately, by user id, by, date and on, and
                // each has its own view model.
                case nameof(CheckedOutByUserIdColumnDefinition):
                    return _ioc.CreateCheckedOutByUserIdColumnViewModel(new CheckedOutByUserIdColumnViewModelInput(column as CheckedOutByUserIdColumnDefinition));
                case nameof(CheckedOutByColumnDefinition):
                    return _ioc.CreateCheckedOutByColumnViewModel(new CheckedOutByColumnViewModelInput(column as CheckedOutByColumnDefinition));
                case nameof(CheckedOutDateColumnDefinition):
                    return _ioc.CreateCheckedOutDateColumnViewModel(new CheckedOutDateColumnViewModelInput(column as CheckedOutDateColumnDefinition));
                case nameof(CheckedOutOnColumnDefinition):
                    return _ioc.CreateCheckedOutOnColumnViewModel(new CheckedOutOnColumnViewModelInput(column as CheckedOutOnColumnDefinition));
                case nameof(VersionColumnDefinition):
                    return _ioc.CreateVersionColumnViewModel(new VersionColumnViewModelInput(column as VersionColumnDefinition));
                case nameof(VersionDateColumnDefinition):
                    return _ioc.CreateVersionDateColumnViewModel(new VersionDateColumnViewModelInput(column as VersionDateColumnDefinition));
                case nameof(StageColumnDefinition):
                    return _ioc.CreateStageColumnViewModel(new StageColumnViewModelInput(column as StageColumnDefinition));
                case nameof(StageDateColumnDefinition):
                    return _ioc.CreateStageDateColumnViewModel(new StageDateColumnViewModelInput(column as StageDateColumnDefinition));
                // IntentPath is matched separately from Path further down; the exact string test
                // keeps them apart even though one name ends with the other.
                case nameof(IntentColumnDefinition):
                    return _ioc.CreateIntentColumnViewModel(new IntentColumnViewModelInput(column as IntentColumnDefinition));
                case nameof(IntentPathColumnDefinition):
                    return _ioc.CreateIntentPathColumnViewModel(new IntentPathColumnViewModelInput(column as IntentPathColumnDefinition));
                case nameof(PathColumnDefinition):
                    return _ioc.CreatePathColumnViewModel(new PathColumnViewModelInput(column as PathColumnDefinition));
                // The factory and input names here use Id and Idl casing while the definitions use
                // ID and IDL, so a search by exact name finds only one side of the pair.
                case nameof(IDColumnDefinition):
                    return _ioc.CreateIDColumnViewModel(new IdColumnViewModelInput(column as IDColumnDefinition));
                case nameof(TemplateColumnDefinition):
                    return _ioc.CreateTemplateColumnViewModel(new TemplateColumnViewModelInput(column as TemplateColumnDefinition));
                // Major and minor version are separate cases from the plain version and
                // version-date ones.
                case nameof(MajorVersionColumnDefinition):
                    return _ioc.CreateMajorVersionColumnViewModel(new MajorVersionColumnViewModelInput(column as MajorVersionColumnDefinition));
                case nameof(MinorVersionColumnDefinition):
                    return _ioc.CreateMinorVersionColumnViewModel(new MinorVersionColumnViewModelInput(column as MinorVersionColumnDefinition));
                case nameof(SourceNameColumnDefinition):
                    return _ioc.CreateSourceNameColumnViewModel(new SourceNameColumnViewModelInput(column as SourceNameColumnDefinition));
                case nameof(IDLGroupColumnDefinition):
                    return _ioc.CreateIdlGroupColumnViewModel(new IdlGroupColumnViewModelInput(column as IDLGroupColumnDefinition));
                case nameof(NumberingSystemColumnDefinition):
                    return _ioc.CreateNumberingSystemColumnViewModel(new NumberingSystemColumnViewModelInput(column as NumberingSystemColumnDefinition));
                // The creator and editor name parts (email, forename, initials and surname) each
                // get their own case alongside the plain creator and editor ones.
                case nameof(CreatorEmailColumnDefinition):
                    return _ioc.CreateCreatorEmailColumnViewModel(new CreatorEmailColumnViewModelInput(column as CreatorEmailColumnDefinition));
                case nameof(CreatorForenameColumnDefinition):
                    return _ioc.CreateCreatorForenameColumnViewModel(new CreatorForenameColumnViewModelInput(column as CreatorForenameColumnDefinition));
                case nameof(CreatorInitialsColumnDefinition):
                    return _ioc.CreateCreatorInitialsColumnViewModel(new CreatorInitialsColumnViewModelInput(column as CreatorInitialsColumnDefinition));
                case nameof(CreatorSurnameColumnDefinition):
                    return _ioc.CreateCreatorSurnameColumnViewModel(new CreatorSurnameColumnViewModelInput(column as CreatorSurnameColumnDefinition));
                case nameof(EditorEmailColumnDefinition):
                    return _ioc.CreateEditorEmailColumnViewModel(new EditorEmailColumnViewModelInput(column as EditorEmailColumnDefinition));
                case nameof(EditorForenameColumnDefinition):
                    return _ioc.CreateEditorForenameColumnViewModel(new EditorForenameColumnViewModelInput(column as EditorForenameColumnDefinition));
                case nameof(EditorInitialsColumnDefinition):
                    return _ioc.CreateEditorInitialsColumnViewModel(new EditorInitialsColumnViewModelInput(column as EditorInitialsColumnDefinition));
                case nameof(EditorSurnameColumnDefinition):
                    return _ioc.CreateEditorSurnameColumnViewModel(new EditorSurnameColumnViewModelInput(column as EditorSurnameColumnDefinition));
                // Folder and intent prefixes each have separate plain and reference-prefix cases.
                case nameof(FolderAliasColumnDefinition):
                    return _ioc.CreateFolderAliasColumnViewModel(new FolderAliasColumnViewModelInput(column as FolderAliasColumnDefinition));
                case nameof(FolderDescriptionColumnDefinition):
                    return _ioc.CreateFolderDescriptionColumnViewModel(new FolderDescriptionColumnViewModelInput(column as FolderDescriptionColumnDefinition));
                case nameof(FolderPrefixColumnDefinition):
                    return _ioc.CreateFolderPrefixColumnViewModel(new FolderPrefixColumnViewModelInput(column as FolderPrefixColumnDefinition));
                case nameof(FolderReferencePrefixColumnDefinition):
                    return _ioc.CreateFolderReferencePrefixColumnViewModel(new FolderReferencePrefixColumnViewModelInput(column as FolderReferencePrefixColumnDefinition));
                case nameof(IntentPrefixColumnDefinition):
                    return _ioc.CreateIntentPrefixColumnViewModel(new IntentPrefixColumnViewModelInput(column as IntentPrefixColumnDefinition));
                case nameof(IntentReferencePrefixColumnDefinition):
                    return _ioc.CreateIntentReferencePrefixColumnViewModel(new IntentReferencePrefixColumnViewModelInput(column as IntentReferencePrefixColumnDefinition));
                case nameof(ReferenceVersionColumnDefinition):
                    return _ioc.CreateReferenceVersionColumnViewModel(new ReferenceVersionColumnViewModelInput(column as ReferenceVersionColumnDefinition));
                case nameof(SupersededColumnDefinition):
                    return _ioc.CreateSupersededColumnViewModel(new SupersededColumnViewModelInput(column as SupersededColumnDefinition));
                case nameof(ContextColumnDefinition):
                    return _ioc.CreateContextColumnViewModel(new ContextColumnViewModelInput(column as ContextColumnDefinition));
                // InstanceColumnDefinition and InstanceIdColumnDefinition are distinct names and
                // so map to different view models.
                case nameof(InstanceColumnDefinition):
                    return _ioc.CreateInstanceColumnViewModel(new InstanceColumnViewModelInput(column as InstanceColumnDefinition));
                case nameof(CoordinatorColumnDefinition):
                    return _ioc.CreateCoordinatorColumnViewModel(new CoordinatorColumnViewModelInput(column as CoordinatorColumnDefinition));
                case nameof(CoordinatorDateColumnDefinition):
                    return _ioc.CreateCoordinatorDateColumnViewModel(new CoordinatorDateColumnViewModelInput(column as CoordinatorDateColumnDefinition));
                // LiveFileSize, ParentFolderId and Keyword follow the same pattern: one definition
                // yields one view model.
                case nameof(LiveFileSizeColumnDefinition):
                    return _ioc.CreateLiveFileSizeColumnViewModel(new LiveFileSizeColumnViewModelInput(column as LiveFileSizeColumnDefinition));
                case nameof(InstanceIdColumnDefinition):
                    return _ioc.CreateInstanceIdColumnViewModel(new InstanceIdColumnViewModelInput(column as InstanceIdColumnDefinition));
                case nameof(ParentFolderIdColumnDefinition):
                    return _ioc.CreateParentFolderIdColumnViewModel(new ParentFolderIdColumnViewModelInput(column as ParentFolderIdColumnDefinition));
                case nameof(KeywordColumnDefinition):
                    return _ioc.CreateKeywordColumnViewModel(new KeywordColumnViewModelInput(column as KeywordColumnDefinition));
                // Any definition type not named above throws, including a subclass of a listed
                // one; for a type named FooColumnDefinition the message reads 'The specified
                // column FooColumnDefinition is unknown'.
                default:
                    throw new NotImplementedException("The specified column " + column.GetType().Name + " is unknown");
            }
        }
    }
}
