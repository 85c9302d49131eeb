using System;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Thrown for an element that the model does not contain.
    /// </summary>
    [Serializable]
    public class ObjectNotFoundInCollectionException : Exception
    {
    }
}
