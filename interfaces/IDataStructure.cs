using System.Collections.Generic;

namespace torneTec.FlexRayMM.FlexRayDataModel.Interfaces
{
    /// <summary>
    /// A data structure of elements, created, looked up, linked and deleted by id.
    /// </summary>
    public interface IDataStructure
    {
        IElementSuperUser CreateElement(string elementId, EElementType elementType);

        IElement GetElement(string elementId);

        IElement GetRootElement();

        IList<IElement> GetElements(EElementType elementType);

        void ConnectElements(string parentId, string childId);

        void DisconnectElements(string parentId, string childId);

        bool ContainsElement(string elementId);

        void DeleteElement(string elementId);

        IDictionary<string, IElement> Elements { get; }
    }

    /// <summary>
    /// Look-ups of a data structure that return its elements with write access.
    /// </summary>
    public interface IDataStructureSuperUser
    {
        IElementSuperUser GetElement(string elementId);

        IElementSuperUser GetRootElement();

        IList<IElementSuperUser> GetElements(EElementType elementType);
    }
}
