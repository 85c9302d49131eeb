/*
 * Identifies the saved search to run by its Guid.
 */
using System;

namespace Welvidex.Opentree.Application;

public class RunSavedSearchRequest
{
    public Guid SearchId { get; set; }
}
