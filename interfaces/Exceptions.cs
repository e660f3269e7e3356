/*
 * Defines the exceptions the data model throws when an element type is refused, an id is created
 * twice or cannot be found, or a parent-child link is made twice or is missing. Each one only
 * builds its message from the ids and the type it is given. The tests expect them to be thrown by
 * CreateElement, ConnectElements, GetElement and DeleteElement.
 */
using System;

namespace torneTec.FlexRayMM.FlexRayDataModel.Interfaces
{
    /// <summary>
    /// An element type that is not accepted where it is used.
    /// </summary>
    public class IncorrectElementTypeException : Exception
    {
        /// <summary>
        /// Used when only the type is known. The tests expect it when a structure kind refuses a
        /// type, including Root.
        /// </summary>
        public IncorrectElementTypeException(EElementType elementType)
            : base("Element type " + elementType + " is not accepted here.")
        {
        }

        /// <summary>
        /// Adds the element's id to the message, for a refusal that concerns an existing element.
        /// </summary>
        public IncorrectElementTypeException(string elementId, EElementType elementType)
            : base("Element " + elementId + " of type " + elementType + " is not accepted here.")
        {
        }
    }

    public class ElementAlreadyExistsException : Exception
    {
        public ElementAlreadyExistsException(string elementId)
            : base("Element " + elementId + " already exists.")
        {
        }
    }

    public class ElementDoesNotExistException : Exception
    {
        public ElementDoesNotExistException(string elementId)
            : base("Element " + elementId + " does not exist.")
        {
        }
    }

    /// <summary>
    /// The tests show a second identical ConnectElements call failing with this, and adding no
    /// second link.
    /// </summary>
    public class ElementsAlreadyConnectedException : Exception
    {
        public ElementsAlreadyConnectedException(string parentId, string childId)
            : base("Elements " + parentId + " and " + childId + " are already connected.")
        {
        }
    }

    public class ElementsNotConnectedException : Exception
    {
        public ElementsNotConnectedException(string parentId, string childId)
            : base("Elements " + parentId + " and " + childId + " are not connected.")
        {
        }
    }
}
