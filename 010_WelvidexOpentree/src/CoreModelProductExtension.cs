namespace Welvidex.Opentree
{
    /// <summary>
    /// This defines an extension to add an electronic interface to a standard model.
    /// </summary>
    public static class CoreModelProductExtension
    {
        /// <summary>
        /// Gets the product element.
        /// </summary>
        /// <param name="coreModel">The standard model.</param>
        public static ICoreProductElement Product(
            this ICoreModel coreModel)
        {
            // Created uninitialised, so Id is Guid.Empty and Name is null until Initialise is
            // called.
            if (!coreModel.ContainsElement<ICoreProductElement>())
            {
                var product = new CoreProductElement();

                coreModel.AddElement(product);
            }

            return coreModel.GetElement<ICoreProductElement>();
        }
    }
}
