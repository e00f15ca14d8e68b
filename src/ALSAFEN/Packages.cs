using System;

namespace ALSAFEN
{
    /// <summary>
    /// A package and its level sets, as GameManager tracks their completion
    /// </summary>
    [Serializable]
    public class Packages
    {
        /// <summary>
        /// the packageLabel of the package's Package
        /// </summary>
        public string packageLabel;

        public PackageLevels[] packageLevels;
    }

    /// <summary>
    /// A level set of a package
    /// </summary>
    [Serializable]
    public class PackageLevels
    {
        /// <summary>
        /// the levelsLabel of the set
        /// </summary>
        public string name;

        /// <summary>
        /// 1 once the set's last level is finished
        /// </summary>
        public int completeStatus;
    }
}
