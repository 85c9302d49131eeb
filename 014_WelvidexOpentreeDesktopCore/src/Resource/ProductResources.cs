namespace Welvidex.Opentree.Desktop.Core.Resource
{
    /// <summary>
    /// The product's name and identity, as the program registers it in the core model and shows it.
    /// </summary>
    public static class ProductResources
    {
        public const string ProductId = "e7ce1405-987b-4653-911d-7ffc3de29e87";

        public const string ProductName = "Opentree";

        public const string CompanyName = "Welvidex";

        public const string ProductYear = "2022";
    }
}
