/*
 * Defines column kinds as a type hierarchy in which the class itself says which column is meant,
 * and the only shared state is Width. Most kinds derive from one of two abstract bases,
 * InstanceCriteriaColumnDefinition or ContextCriteriaColumnDefinition, so callers can sort columns
 * into those groups with type checks. The rest derive from ColumnDefinition directly, and one
 * derives from InstanceColumnDefinition. Keyword and transition kinds add an Id and Name to tell
 * apart several columns of the same type. ColumnDefinitionUtil builds a fixed list of eight
 * instance-criteria columns.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application;

public class ColumnDefinition
{
    /// <summary>
    /// Width is not range-checked: every constructor defaults it to zero, and negative values are
    /// stored as given.
    /// </summary>
    public int Width { get; set; }

    public ColumnDefinition(int width = 0)
    {
        Width = width;
    }
}

public static class ColumnDefinitionUtil
{
    /// <summary>
    /// Builds a new list on each call, so a caller may change it without affecting later calls. It
    /// returns eight columns in this fixed order, each with Width 0: name, availability, reference,
    /// creator date, editor date, version date, stage and stage date. Other
    /// InstanceCriteriaColumnDefinition subclasses, such as CreatorColumnDefinition or
    /// IDColumnDefinition, are not included.
    /// </summary>
    public static List<InstanceCriteriaColumnDefinition> GetInstanceCriteriaColumnDefinitions()
    {
        return new List<InstanceCriteriaColumnDefinition>()
        {
            new NameColumnDefinition(),
            new AvailabilityColumnDefinition(),
            new ReferenceColumnDefinition(),
            new CreatorDateColumnDefinition(),
            new EditorDateColumnDefinition(),
            new VersionDateColumnDefinition(),
            new StageColumnDefinition(),
            new StageDateColumnDefinition()
        };

    }
}

/// <summary>
/// Abstract, so it serves only as a grouping base; a type test against it matches every subclass,
/// whether or not ColumnDefinitionUtil lists it.
/// </summary>
public abstract class InstanceCriteriaColumnDefinition : ColumnDefinition
{
    public InstanceCriteriaColumnDefinition(int width = 0) : base(width)
    {
    }
}

/// <summary>
/// Second grouping base, parallel to the instance-criteria one; C# allows a single base class, so a
/// column kind belongs to at most one of the two groups.
/// </summary>
public abstract class ContextCriteriaColumnDefinition : ColumnDefinition
{
    public ContextCriteriaColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class NameColumnDefinition : InstanceCriteriaColumnDefinition
{
    public NameColumnDefinition(int width = 0) : base(width)
    {
    }
}

/// <summary>
/// Derives from the concrete InstanceColumnDefinition rather than from either criteria base, so a
/// type test for InstanceColumnDefinition also matches it.
/// </summary>
public class DeletedColumnDefinition : InstanceColumnDefinition
{
    public DeletedColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class FileTypeColumnDefinition : ContextCriteriaColumnDefinition
{
    public FileTypeColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class AvailabilityColumnDefinition : InstanceCriteriaColumnDefinition
{
    public AvailabilityColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class ReferenceColumnDefinition : InstanceCriteriaColumnDefinition
{
    public ReferenceColumnDefinition(int width = 0) : base(width)
    {
    }
}

/// <summary>
/// Has the instance-criteria base, so type tests for that base match it, even though
/// GetInstanceCriteriaColumnDefinitions leaves it out.
/// </summary>
public class CreatorColumnDefinition : InstanceCriteriaColumnDefinition
{
    public CreatorColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class CreatorDateColumnDefinition : InstanceCriteriaColumnDefinition
{
    public CreatorDateColumnDefinition(int width = 0) : base(width)
    {
    }
}

/// <summary>
/// Derives from ColumnDefinition directly, unlike EditorDateColumnDefinition, so a type test for
/// either criteria base does not match it.
/// </summary>
public class EditorColumnDefinition : ColumnDefinition
{
    public EditorColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class EditorDateColumnDefinition : InstanceCriteriaColumnDefinition
{
    public EditorDateColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class CheckedOutByUserIdColumnDefinition : InstanceCriteriaColumnDefinition
{
    public CheckedOutByUserIdColumnDefinition(int width = 0) : base(width)
    {

    }
}

/// <summary>
/// Direct ColumnDefinition subclass, whereas the checked-out user id, date and on kinds sit under
/// the instance-criteria base.
/// </summary>
public class CheckedOutByColumnDefinition : ColumnDefinition
{
    public CheckedOutByColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class CheckedOutDateColumnDefinition : InstanceCriteriaColumnDefinition
{
    public CheckedOutDateColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class CheckedOutOnColumnDefinition : InstanceCriteriaColumnDefinition
{
    public CheckedOutOnColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class VersionColumnDefinition : ContextCriteriaColumnDefinition
{
    public VersionColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class VersionDateColumnDefinition : InstanceCriteriaColumnDefinition
{
    public VersionDateColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class StageColumnDefinition : InstanceCriteriaColumnDefinition
{
    public StageColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class StageDateColumnDefinition : InstanceCriteriaColumnDefinition
{
    public StageDateColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class IntentColumnDefinition : ContextCriteriaColumnDefinition
{
    public IntentColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class IntentPathColumnDefinition : ContextCriteriaColumnDefinition
{
    public IntentPathColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class PathColumnDefinition : ContextCriteriaColumnDefinition
{
    public PathColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class IDColumnDefinition : InstanceCriteriaColumnDefinition
{
    public IDColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class TemplateColumnDefinition : ContextCriteriaColumnDefinition
{
    public TemplateColumnDefinition(int width = 0) : base(width)
    {
    }
}

/// <summary>
/// The major and minor version kinds sit outside both criteria bases, while VersionColumnDefinition
/// is a context-criteria column.
/// </summary>
public class MajorVersionColumnDefinition : ColumnDefinition
{
    public MajorVersionColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class MinorVersionColumnDefinition : ColumnDefinition
{
    public MinorVersionColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class SourceNameColumnDefinition : InstanceCriteriaColumnDefinition
{
    public SourceNameColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class IDLGroupColumnDefinition : ContextCriteriaColumnDefinition
{
    public IDLGroupColumnDefinition(int width = 0) : base(width)
    {
    }
}
public class NumberingSystemColumnDefinition : ContextCriteriaColumnDefinition
{
    public NumberingSystemColumnDefinition(int width = 0) : base(width)
    {
    }
}

/// <summary>
/// The creator and editor email, forename, initials and surname kinds below all derive from
/// ColumnDefinition directly and fall outside both criteria groups.
/// </summary>
public class CreatorEmailColumnDefinition : ColumnDefinition
{
    public CreatorEmailColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class CreatorForenameColumnDefinition : ColumnDefinition
{
    public CreatorForenameColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class CreatorInitialsColumnDefinition : ColumnDefinition
{
    public CreatorInitialsColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class CreatorSurnameColumnDefinition : ColumnDefinition
{
    public CreatorSurnameColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class EditorEmailColumnDefinition : ColumnDefinition
{
    public EditorEmailColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class EditorForenameColumnDefinition : ColumnDefinition
{
    public EditorForenameColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class EditorInitialsColumnDefinition : ColumnDefinition
{
    public EditorInitialsColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class EditorSurnameColumnDefinition : ColumnDefinition
{
    public EditorSurnameColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class FolderAliasColumnDefinition : ColumnDefinition
{
    public FolderAliasColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class FolderDescriptionColumnDefinition : ColumnDefinition
{
    public FolderDescriptionColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class FolderPrefixColumnDefinition : ColumnDefinition
{
    public FolderPrefixColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class FolderReferencePrefixColumnDefinition : ColumnDefinition
{
    public FolderReferencePrefixColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class IntentPrefixColumnDefinition : ColumnDefinition
{
    public IntentPrefixColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class IntentReferencePrefixColumnDefinition : ColumnDefinition
{
    public IntentReferencePrefixColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class ReferenceVersionColumnDefinition : ColumnDefinition
{
    public ReferenceVersionColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class SupersededColumnDefinition : ColumnDefinition
{
    public SupersededColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class ContextColumnDefinition : ColumnDefinition
{
    public ContextColumnDefinition(int width = 0) : base(width)
    {
    }
}

/// <summary>
/// Concrete, so it can be created itself, and it also acts as the base of DeletedColumnDefinition.
/// </summary>
public class InstanceColumnDefinition : ColumnDefinition
{
    public InstanceColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class CoordinatorColumnDefinition : ColumnDefinition
{
    public CoordinatorColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class CoordinatorDateColumnDefinition : ColumnDefinition
{
    public CoordinatorDateColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class LiveFileSizeColumnDefinition : InstanceCriteriaColumnDefinition
{
    public LiveFileSizeColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class InstanceIdColumnDefinition : InstanceCriteriaColumnDefinition
{
    public InstanceIdColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class ParentFolderIdColumnDefinition : InstanceCriteriaColumnDefinition
{
    public ParentFolderIdColumnDefinition(int width = 0) : base(width)
    {
    }
}

public class DescriptionColumnDefinition : ContextCriteriaColumnDefinition
{
    /// <summary>
    /// Both constructors accept a call with no arguments. That call binds to this parameterless
    /// one, because overload resolution prefers a candidate that needs no default values, and both
    /// give Width 0.
    /// </summary>
    public DescriptionColumnDefinition() : base(0)
    {
    }
    public DescriptionColumnDefinition(int width = 0) : base(width)
    {
    }
}

/// <summary>
/// Several keyword columns can exist side by side and are told apart by Id and Name, since the type
/// alone cannot distinguish them.
/// </summary>
public class KeywordColumnDefinition : ContextCriteriaColumnDefinition
{
    public long Id { get; set; }
    public string Name { get; set; }

    /// <summary>
    /// Unlike the transition kinds, name is not validated, so null or blank names are stored as
    /// given; note that name comes before id in the parameters.
    /// </summary>
    public KeywordColumnDefinition(string name, long id, int width = 0): base(width)
    {
        Id = id;
        Name = name;
    }
}

public class TransitionColumnDefinition : ColumnDefinition
{
    public long   Id   { get; set; }
    public string Name { get; set; }

    public TransitionColumnDefinition(string name, long id, int width = 0) : base(width)
    {
        // Rejects a null, empty or whitespace-only name with ArgumentNullException before any
        // property is set, so a constructed instance starts with a non-blank Name. Id is not
        // checked, so 0 or negative values are accepted, and the Name setter can later overwrite
        // the value without this check.
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new System.ArgumentNullException(nameof(name));
        }

        Id   = id;
        Name = name;
    }
}

public class TransitionDateColumnDefinition : ColumnDefinition
{
    public long   Id   { get; set; }
    public string Name { get; set; }

    public TransitionDateColumnDefinition(string name, long id, int width = 0) : base(width)
    {
        // Same check as TransitionColumnDefinition: a name of "  " throws ArgumentNullException,
        // while name "Approved" with id 7 gives Name "Approved", Id 7 and Width 0.
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new System.ArgumentNullException(nameof(name));
        }

        Id   = id;
        Name = name;
    }
}
