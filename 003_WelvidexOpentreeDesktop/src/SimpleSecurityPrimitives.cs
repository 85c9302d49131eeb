/*
 * Plain mutable models describe a security layout: teams hold roles keyed by Guid, and roles hold
 * members keyed by int Id plus a list of right identities. Equality and hashing follow
 * identifiers. Member, Role and Team instances with the same Id compare equal whatever their other
 * fields, and RightIdentity compares by Uri.
 */
using System;
using System.Collections.Generic;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop;

public class GetSecurableSummaryResponse
{
    public Guid SecurableId { get; set; }
    public List<TeamDto> Teams { get; set; } = new();

    internal static GetSecurableSummaryResponse Create(Guid id, Dictionary<Guid, Team> teams)
    {
        GetSecurableSummaryResponse response = new()
        {
            SecurableId = id,
        };
        return response;
    }
}

public class Member
{
    public int Id { get; set; }

    public Member()
    {
    }

    public Member(int id)
    {
        Id = id;
    }

    public override bool Equals(object? obj)
    {
        // Comparing hash codes here is comparing Ids, because an int's hash code is the int
        // itself, so Member(5) equals Member(5).
        return obj is Member other && other.GetHashCode() == GetHashCode();
    }

    public override int GetHashCode()
    {
        return this.Id.GetHashCode();
    }
}

public class RightIdentity
{
    public string Uri { get; set; }
    public string? AppliesTo { get; set; }

    /// <summary>
    /// Equality compares Uri alone, so two rights with the same Uri but a different AppliesTo
    /// count as equal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is RightIdentity other && Uri.Equals(other.Uri);
    }

    public override int GetHashCode()
    {
        const int hash = 17;
        // For a Uri whose string hash is h, the result is 17 * 23 + h = 391 + h, which wraps
        // around rather than throwing under the default unchecked context.
        return hash * 23 + this.Uri.GetHashCode();
    }
}

public class Role
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// The dictionary is keyed by member Id, so it holds at most one member per Id.
    /// </summary>
    public Dictionary<int, Member> Members { get; set; } = new();
    /// <summary>
    /// Rights are kept in a list, so nothing here prevents two entries with the same Uri.
    /// </summary>
    public List<RightIdentity> Rights { get; set; } = new List<RightIdentity>();
    public bool IsOwnerRole { get; set; }

    public Role()
    {
    }

    public Role(Guid id, string name, string description)
    {
        Id = id;
        Name = name;
        Description = description;
    }

    public override bool Equals(object? obj)
    {
        // Roles are equal by Id alone, so a renamed copy still equals the original.
        return obj is Role other && other.Id == Id;
    }

    public override int GetHashCode()
    {
        return this.Id.GetHashCode();
    }
}

public class Team
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Roles are keyed by role Id, which matches Role's equality by Id alone.
    /// </summary>
    public Dictionary<Guid, Role> Roles { get; set; } = new();

    public Team()
    {
    }

    public Team(Guid id, string name, string description)
    {
        Id = id;
        Name = name;
        Description = description;
    }

    public override bool Equals(object? obj)
    {
        return obj is Team other && other.Id == Id;
    }

    public override int GetHashCode()
    {
        return this.Id.GetHashCode();
    }
}
