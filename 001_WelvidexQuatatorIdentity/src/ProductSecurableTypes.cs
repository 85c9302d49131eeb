/*
 * Defines five securable type names and how they nest. The static constructor builds one
 * SecurableType per name into Types, with ascendant and descendant lists that refer to each other
 * by name. GetType looks a type up by its exact name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welvidex.Opentree.Identity
{
    public static class ProductSecurableTypes
    {
        public static readonly string Securable = "Securable";
        public static readonly string Administration = "Administration";
        public static readonly string QuatatorAccount = "QuatatorAccount";
        public static readonly string Cabinet = "Cabinet";
        public static readonly string Drawer = "Drawer";

        public static List<SecurableType> Types = new List<SecurableType>();
     
        static ProductSecurableTypes()
        {
            // Securable names itself as its own descendant.
            Types.Add(new SecurableType()
            {
                Type = Securable,
                Descendants = new List<string>() { Securable }
            });

            // Administration sets neither Ascendants nor Descendants.
            Types.Add(new SecurableType()
            {
                Type = Administration
            });

            Types.Add(new SecurableType()
            {
                Type = QuatatorAccount,
                Descendants = new List<string>() { Cabinet, Drawer }
            });
            // The order QuatatorAccount > Cabinet > Drawer is kept by both Ascendants and
            // Descendants; change both together.
            Types.Add(new SecurableType()
            {
                Type = Cabinet,
                Ascendants = new List<string>() { QuatatorAccount },
                Descendants = new List<string>() { Drawer }
            });
            Types.Add(new SecurableType()
            {
                Type = Drawer,
                Ascendants = new List<string>() { QuatatorAccount, Cabinet }
            });
        }

        /// <summary>
        /// The match is ordinal and case-sensitive. An unknown or differently cased name returns
        /// null, and two entries sharing one name would make SingleOrDefault throw.
        /// </summary>
        public static SecurableType GetType(string typeName)
        {
            return Types.SingleOrDefault(type => type.Type.Equals(typeName, StringComparison.Ordinal));
        }
    }
}
