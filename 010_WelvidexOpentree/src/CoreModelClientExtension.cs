namespace Welvidex.Opentree
{
    /// <summary>
    /// Exposes a class for interacting with the user's storage location.
    /// </summary>
    public static class CoreModelClientExtension
    {
        /// <summary>
        /// Gets the user's storage location.
        /// </summary>
        /// <param name="coreModel">The standard model.</param>
        public static ICoreClientElement Client(
            this ICoreModel coreModel)
        {
            // The element is created lazily on first access. Company and Product are also created
            // and added here if they are missing, so they must be available first.
            if (!coreModel.ContainsElement<ICoreClientElement>())
            {
                var storage = new CoreClientElement(
                    coreModel.Company(),
                    coreModel.Product());

                // The element keeps references to the company and product elements, not copies of
                // their names. A product Initialise made later is therefore still seen.
                coreModel.AddElement(storage);
            }

            return coreModel.GetElement<ICoreClientElement>();
        }
    }
}
