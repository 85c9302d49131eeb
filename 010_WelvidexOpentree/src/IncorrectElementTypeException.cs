using System;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Thrown for an element type that the model does not hold.
    /// </summary>
    [Serializable]
    public class IncorrectElementTypeException : Exception
    {
    }
}
