/*
 * Compares CompanyInformation objects by CompanyID alone, ignoring every other field, for
 * hash-based collections and LINQ.
 */
using System.Collections.Generic;

namespace com.syvoto.DTOs.Comparers
{
    public class CompanyComparer : IEqualityComparer<CompanyInformation>
    {
        #region IEqualityComparer<CompanyInformation> Members

        public bool Equals(CompanyInformation x, CompanyInformation y)
        {
            return x.CompanyID == y.CompanyID;
        }

        /// <summary>
        /// Hashes only the ID that Equals compares, so equal companies hash alike.
        /// </summary>
        public int GetHashCode(CompanyInformation obj)
        {
            return obj.CompanyID.GetHashCode();
        }

        #endregion

    }
}
