using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// This Fault is thrown when an Folder Type cannot be located using the parameters provided
    /// </summary>
    public class FolderTypeNotFoundFault
    {
    }
}
