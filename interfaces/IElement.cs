using System.Collections.Generic;

namespace torneTec.FlexRayMM.FlexRayDataModel.Interfaces
{
    /// <summary>
    /// Read access to an element of a data structure.
    /// </summary>
    public interface IElement
    {
        string Id { get; }

        EElementType Type { get; }

        string ShortName { get; }

        IParameter GetParameter(string parameterName);

        IDictionary<string, IParameter> GetParameters();

        IList<IElement> GetChildren(EElementType childType);

        IList<IElement> GetParents(EElementType parentType);
    }

    /// <summary>
    /// Write access to the links of an element of a data structure.
    /// </summary>
    public interface IElementSuperUser
    {
        string Id { get; }

        EElementType Type { get; }

        void RegisterChild(IElementSuperUser childElement);

        void UnregisterChild(IElementSuperUser childElement);

        void RegisterParent(IElementSuperUser parentElement);

        void UnregisterParent(IElementSuperUser parentElement);

        IDictionary<string, IElementSuperUser> Parents { get; }

        IDictionary<string, IElementSuperUser> Children { get; }
    }
}
