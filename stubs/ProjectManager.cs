// Stand-in for the project manager, a neighbouring component of the configuration tool that loads
// this library; it is not part of this repository. Only the interface that DataStructure
// implements is declared here.
using System;
using System.Reflection;

namespace torneTec.FlexRayMM.ProjectManager.Interfaces
{
    /// <summary>
    /// A component whose data the project manager clears, holds and loads from saved projects.
    /// </summary>
    public interface IProjectComponent
    {
        void ClearDataStructure();

        object DataObject { get; set; }

        /// <summary>
        /// Maps a type name found in a saved project to the type to load, or null when the
        /// component does not handle it.
        /// </summary>
        Type GetDeserializationType(AssemblyName assemblyName, string typeName);
    }
}
