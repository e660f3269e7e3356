/*
 * Keeps a graph of data-model elements in a dictionary keyed by element id, always seeded with a
 * root element whose id is a fresh GUID. CreateElement builds an element from a type value, where
 * the allowed types depend on whether the structure was made as a HIL or a Declaration structure,
 * and stores it under its id. Links are made and removed by asking the parent element to register
 * or unregister the child. DeleteElement and Clear unlink elements before dropping them from the
 * dictionary. Serialization writes the structure type, the dictionary and the root, and
 * GetDeserializationType maps older and current type names onto the current types.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using torneTec.FlexRayMM.MessageManager.Interfaces;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using System.Runtime.Serialization;
using torneTec.FlexRayMM.ProjectManager.Interfaces;
using System.Reflection;

namespace torneTec.FlexRayMM.FlexRayDataModel {
    // Represents a data structure.
    [Serializable()]
    public class DataStructure :
        IDataStructureSuperUser,
        IDataStructure,
        ISerializable,
        IProjectComponent
    {
        #region constructor
        /// <summary>
        /// Every element created here or later is given the same SendMessage delegate, so the
        /// delegate passed in is shared by the whole structure. The dictionary starts with exactly
        /// one entry, the root.
        /// </summary>
        public DataStructure(
            EDataStructureType dataStructure,
            SendMessage sendMessage) {
            m_SendMessage = sendMessage;
            m_DataStructureType = dataStructure;
            m_ElementCollection = new Dictionary<string, IElement>();

            // A new GUID string is used as the root id, so it is unlikely to collide with ids that
            // callers later pass to CreateElement. A CreateElement call that reuses this id is
            // refused as a duplicate.
            m_Root = new Root(Guid.NewGuid().ToString(), m_SendMessage);

            // push into element collection
            m_ElementCollection.Add(
                m_Root.Id,
                 (IElement)m_Root);
        }

        /// <summary>
        /// Walks every stored element and has it rebuild its links, handing over the structure's
        /// current SendMessage. Each value is cast to the concrete Element class, so every stored
        /// element must derive from Element or the loop throws InvalidCastException.
        /// </summary>
        public void RebuildStructureAndUpdate() {
            foreach (Element child in m_ElementCollection.Values) {
                child.RebuildInterconnections(m_SendMessage);
            }
        }

        /// <summary>
        /// Makes a shallow copy: the destination gets the same dictionary and root objects, not
        /// duplicates, so adding, deleting or linking through either structure is seen by both. The
        /// argument must be a DataStructure or the cast throws InvalidCastException.
        /// </summary>
        public void CopyTo(IDataStructureSuperUser destinationStructure) {
            ((DataStructure)destinationStructure).m_SendMessage = m_SendMessage;
            ((DataStructure)destinationStructure).m_DataStructureType = m_DataStructureType;
            ((DataStructure)destinationStructure).m_Root = m_Root;
            ((DataStructure)destinationStructure).m_ElementCollection = m_ElementCollection;
        }
        #endregion

        #region serialization constructor and GetObjectData
        /// <summary>        
        /// The constructor allowing the current type to get constructed from serializeable
        /// data.
        /// </summary>
        public DataStructure(SerializationInfo info, StreamingContext context) {
            // The keys read here must match those written in GetObjectData. m_SendMessage is not
            // part of the serialized data, so after this constructor it is null until something
            // assigns it.
            m_DataStructureType = (EDataStructureType)info.GetValue(
                "m_DataStructureType", typeof(EDataStructureType));

            // The dictionary comes back as a whole object holding every element, the root
            // included, exactly as GetObjectData stored it.
            m_ElementCollection = (IDictionary<string, IElement>)info.GetValue(
                "m_ElementCollection", typeof(IDictionary<string, IElement>));

            // The root is read under its own key as well, so GetRootElement works without
            // searching the dictionary.
            m_Root = (IElementSuperUser)info.GetValue(
                "m_Root", typeof(IElementSuperUser));
        }

        /// <summary>        
        /// The method that is called by the serialization formater to save all the
        /// serializable omformation contained in the current class.
        /// </summary>
        [System.Security.Permissions.SecurityPermissionAttribute(
    System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info,
                                          StreamingContext context) {
            // Writes the three fields under their own names, which the serialization constructor
            // reads back; renaming a key here without changing it there breaks loading. The
            // SendMessage delegate is left out.
            info.AddValue(
                "m_DataStructureType",
                m_DataStructureType);
            info.AddValue(
                "m_ElementCollection",
                m_ElementCollection);
            info.AddValue(
                "m_Root",
                m_Root);
        }
        #endregion

        #region IDatastructure implementation
        /// <see cref="torneTec.FlexRayMM.FlexRayDataModel.Interfaces.IDataStructure.CreateElement"/>
        public IElementSuperUser CreateElement(string elementId, EElementType elementType) {
            // Duplicate ids are refused before any element is built, so a failed call leaves the
            // dictionary unchanged. A null id makes the dictionary lookup throw
            // ArgumentNullException, as Dictionary does for null keys.
            if (m_ElementCollection.ContainsKey(elementId)) {
                throw new ElementAlreadyExistsException(elementId);
            }

            // Stays null when the first switch does not know the type; that null is what sends
            // control into the structure-specific switches below.
            IElementSuperUser newElement = null;

            // These six element kinds are accepted in any structure, whatever its
            // EDataStructureType.
            switch (elementType) {
                case EElementType.Cluster: {
                        newElement =
                            new Cluster(elementId, m_SendMessage);
                        break;
                    }
                case EElementType.ECU: {
                        newElement =
                            new ECU(elementId, m_SendMessage);
                        break;
                    }
                case EElementType.CommunicationController: {
                        newElement =
                            new CommunicationController(elementId, m_SendMessage);
                        break;
                    }
                case EElementType.Channel: {
                        newElement =
                            new torneTec.FlexRayMM.FlexRayDataModel.Channel(elementId, m_SendMessage);
                        break;
                    }
                case EElementType.InPort: {
                        newElement =
                            new InPort(elementId, m_SendMessage);
                        break;
                    }
                case EElementType.OutPort: {
                        newElement =
                            new OutPort(elementId, m_SendMessage);
                        break;
                    }
                // Any other type falls through with newElement still null, so the structure-type
                // checks below decide whether it is allowed.
                default: {
                        break;
                    }
            }
            // Only reached for types outside the common set. For example, asking for HILFrame in a
            // HIL structure builds a HILFrame here, while asking for ECUFrame in the same
            // structure hits the HIL default branch and throws.
            if (newElement == null) {
                // The HIL-only kinds are accepted solely in a structure created with
                // EDataStructureType_HILAPI.
                if (m_DataStructureType == EDataStructureType.EDataStructureType_HILAPI) {
                    switch (elementType) {
                        case EElementType.HILApplicationTask: {
                                newElement =
                                    new HILApplicationTask(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.HILCCBuffer: {
                                newElement =
                                    new HILCCBuffer(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.HILCommunicationTask: {
                                newElement =
                                    new HILCommunicationTask(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.HILGroundStateTask: {
                                newElement =
                                    new HILGroundStateTask(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.HILFrame: {
                                newElement =
                                    new HILFrame(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.HILInPort: {
                                newElement =
                                    new HILInPort(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.HILOutPort: {
                                newElement =
                                    new HILOutPort(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.HILSignal: {
                                newElement =
                                    new HILSignal(elementId, m_SendMessage);
                                break;
                            }

                        case EElementType.HILSignalInstance: {
                                newElement =
                                    new HILSignalInstance(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.HILLPDU: {
                                newElement =
                                    new HILLPDU(elementId, m_SendMessage);
                                break;
                            }
                        // Any other type, including the Declaration-only kinds, is refused in a
                        // HIL structure with IncorrectElementTypeException, and nothing is added
                        // to the dictionary.
                        default: {
                                throw new IncorrectElementTypeException(
                                    elementId,
                                    elementType);
                            }
                    }
                }
                // The Declaration-only kinds are accepted solely in a structure created with
                // EDataStructureType_Declaration. The two structure types cannot both match, so at
                // most one of these switches runs.
                if (m_DataStructureType == EDataStructureType.EDataStructureType_Declaration) {
                    switch (elementType) {
                        case EElementType.ECUDiagnosticAddress: {
                                newElement =
                                    new ECUDiagnosticAddress(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.ECUCoding: {
                                newElement =
                                    new ECUCoding(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.ECUFrame: {
                                newElement =
                                    new ECUFrame(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.ECUSignal: {
                                newElement =
                                    new ECUSignal(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.ECUSignalInstance: {
                                newElement =
                                    new ECUSignalInstance(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.ECUFrameMultiplexer: {
                                newElement =
                                    new ECUFrameMultiplexer(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.ECUSubFrame: {
                                newElement =
                                    new ECUSubFrame(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.ECUAbsolutelyScheduledTiming: {
                                newElement =
                                    new ECUAbsolutelyScheduledTiming(elementId, m_SendMessage);
                                break;
                            }
                        case EElementType.ECULPDU: {
                                newElement =
                                    new ECULPDU(elementId, m_SendMessage);
                                break;
                            }
                        // In a Declaration structure any other type, the HIL-only kinds included,
                        // is refused with IncorrectElementTypeException before anything is stored.
                        default: {
                                throw new IncorrectElementTypeException(
                                    elementId,
                                    elementType);
                            }
                    }
                }
            }
            // The element is stored under the caller's id and returned, but it is not linked to
            // the root or to anything else; ConnectElements must be called to place it in the
            // graph.
            m_ElementCollection.Add(elementId, (IElement)newElement);

            return newElement;
        }

        /// <see cref="torneTec.FlexRayMM.FlexRayDataModel.Interfaces.IDataStructure.GetElement"/>
        public IElement GetElement(string elementId) {
            IElement element;

            // A missing id is reported with ElementDoesNotExistException instead of the
            // dictionary's KeyNotFoundException. A null id throws ArgumentNullException from the
            // lookup.
            if (m_ElementCollection.ContainsKey(elementId)) {
                element = m_ElementCollection[elementId];
            } else {
                throw new ElementDoesNotExistException(elementId);
            }

            return element;
        }

        /// <summary>
        /// Same lookup as the public GetElement, but returns the super-user view. The cast assumes
        /// every stored element also implements IElementSuperUser.
        /// </summary>
        IElementSuperUser IDataStructureSuperUser.GetElement(string elementId) {
            IElementSuperUser element;

            if (m_ElementCollection.ContainsKey(elementId)) {
                element = (IElementSuperUser)m_ElementCollection[elementId];
            } else {
                throw new ElementDoesNotExistException(elementId);
            }

            return element;
        }

        /// <see cref="torneTec.FlexRayMM.FlexRayDataModel.Interfaces.IDataStructure.GetRootElement"/>
        public IElement GetRootElement() {
            // The root is kept as IElementSuperUser and cast down to IElement for the public view.
            return (IElement)m_Root;
        }

        /// <summary>
        /// Super-user callers get the root field as it is stored, with no cast.
        /// </summary>
        IElementSuperUser IDataStructureSuperUser.GetRootElement() {
            return m_Root;
        }

        /// <see cref="torneTec.FlexRayMM.FlexRayDataModel.Interfaces.IDataStructure.GetElements"/>
        public IList<IElement> GetElements(EElementType elementType) {
            // Makes a linear scan over all elements and returns a new list each call; an empty
            // list, never null, means no element of that type exists. Order follows the
            // dictionary's enumeration, not creation order.
            IList<IElement> foundElements = new List<IElement>();

            // look within element dictionary for element with given type
            foreach (IElement candidateElement in m_ElementCollection.Values) {
                if (candidateElement.Type == elementType) {
                    // push to result set
                    foundElements.Add(candidateElement);
                }
            }

            return foundElements;
        }

        /// <summary>
        /// Same scan as the public GetElements, but each value is taken as IElementSuperUser; a
        /// stored element that lacks that interface makes the foreach throw InvalidCastException.
        /// </summary>
        IList<IElementSuperUser> IDataStructureSuperUser.GetElements(EElementType elementType) {
            IList<IElementSuperUser> foundElements = new List<IElementSuperUser>();

            // look within element dictionary for element with given type
            foreach (IElementSuperUser candidateElement in m_ElementCollection.Values) {
                if (candidateElement.Type == elementType) {
                    // push to result set
                    foundElements.Add(candidateElement);
                }
            }

            return foundElements;
        }

        /// <see cref="torneTec.FlexRayMM.FlexRayDataModel.Interfaces.IDataStructure.ConnectElements"/>
        public void ConnectElements(string parentId, string childId) {
            // Both ids are checked before either element is fetched, the parent first, so a call
            // with two unknown ids reports the parent id.
            if (!m_ElementCollection.ContainsKey(parentId)) {
                throw new ElementDoesNotExistException(parentId);
            }
            if (!m_ElementCollection.ContainsKey(childId)) {
                throw new ElementDoesNotExistException(childId);
            }

            // Both lookups are safe here because both keys were just confirmed, and the casts
            // expose RegisterChild and the Children and Parents dictionaries.
            IElementSuperUser parent = (IElementSuperUser)m_ElementCollection[parentId];
            IElementSuperUser child = (IElementSuperUser)m_ElementCollection[childId];

            // The parent owns the link bookkeeping. Its typed lists take the child before the base
            // refuses a second link, so a link that already stands is refused here first.
            if (parent.Children.ContainsKey(childId)) {
                throw new ElementsAlreadyConnectedException(parentId, childId);
            }
            // The parent does the linking itself; this class keeps no link table of its own, only
            // the elements.
            parent.RegisterChild(child);
        }

        /// <see cref="torneTec.FlexRayMM.FlexRayDataModel.Interfaces.IDataStructure.DisconnectElements"/>
        public void DisconnectElements(string parentId, string childId) {
            // Existence is checked as in ConnectElements, but whether the two elements are
            // actually linked is left to the parent's UnregisterChild.
            if (!m_ElementCollection.ContainsKey(parentId)) {
                throw new ElementDoesNotExistException(parentId);
            }
            if (!m_ElementCollection.ContainsKey(childId)) {
                throw new ElementDoesNotExistException(childId);
            }

            IElementSuperUser parent = (IElementSuperUser)m_ElementCollection[parentId];
            IElementSuperUser child = (IElementSuperUser)m_ElementCollection[childId];

            // Only the link is removed; both elements stay in the dictionary and can be linked
            // again.
            parent.UnregisterChild(child);
        }

        /// <see cref="torneTec.FlexRayMM.FlexRayDataModel.Interfaces.IDataStructure.ContainsElement"/>
        public bool ContainsElement(string elementId) {
            // A null id is answered with false here, unlike the other lookups, which let the
            // dictionary throw for null.
            if (elementId != null) {
                return m_ElementCollection.ContainsKey(elementId);
            } else {
                return false;
            }
        }

        /// <see cref="torneTec.FlexRayMM.FlexRayDataModel.Interfaces.IDataStructure.DeleteElement"/>
        public void DeleteElement(string elementId) {
            // Unknown ids are refused before anything is unlinked, so a failed call leaves every
            // link and entry as it was.
            if (!m_ElementCollection.ContainsKey(elementId)) {
                throw new ElementDoesNotExistException(elementId);
            }

            IElementSuperUser elementToDelete =
                (IElementSuperUser)m_ElementCollection[elementId];

            // scoping parent and child structures to prevent inconsistent dictionaries
            {
                // delete all children, recursively
                // however to delete them top-down we need to copy all members from dictionary
                IList<IElementSuperUser> deleteChildren = new List<IElementSuperUser>();
                // The ids are copied into a list first because UnregisterChild changes the
                // Children dictionary, and changing a dictionary while it is being enumerated
                // throws InvalidOperationException.
                foreach (IElementSuperUser child in elementToDelete.Children.Values) {
                    deleteChildren.Add(child);
                }
                // Each former child is only unlinked from this element; the children themselves
                // remain in m_ElementCollection as unlinked elements and are not deleted.
                foreach (IElementSuperUser child in deleteChildren) {
                    elementToDelete.UnregisterChild(child);
                }

                // delete from each parent, recusivelty
                // however to delete them top-down we need to copy all members from dictionary
                IList<IElementSuperUser> deleteParents = new List<IElementSuperUser>();
                // Parents are copied for the same reason as the children: each UnregisterChild
                // call below removes this element from a parent and so changes the Parents
                // dictionary being read.
                foreach (IElementSuperUser parent in elementToDelete.Parents.Values) {
                    deleteParents.Add(parent);
                }
                // Each parent drops this element from its own children, so afterwards no element
                // in the graph still links to the one being deleted.
                foreach (IElementSuperUser parent in deleteParents) {
                    parent.UnregisterChild(elementToDelete);
                }

                // finally delete itself
                m_ElementCollection.Remove(elementId);
            }
        }

        /// <summary>
        /// Removes every element except the root by calling DeleteElement for each id, so every
        /// link touching a removed element is undone as well. On success only the root remains, and
        /// it is left with no children.
        /// </summary>
        public void Clear() {
            ArrayList elementsToDelete = new ArrayList();
            // The root id is read once up front and compared with each id below; DeleteElement
            // does not check for the root itself, so this comparison is what keeps the root.
            string rootElementId = m_Root.Id;

            foreach (IElement element in m_ElementCollection.Values) {
                elementsToDelete.Add(
                    element.Id
                    );
            }

            // however to not break enumeration while deleting we
            // have to copy all elements to a new list and iterate
            // this new list
            foreach (string id in elementsToDelete) {
                // Every id in the list was present when it was copied, and DeleteElement removes
                // only the element it is given, so no call here meets a missing id.
                if (id != rootElementId) {
                    DeleteElement(id);
                }
            }
        }
        #endregion

        #region properties
        #region properties of IDataStructure
        /// <summary>
        /// Hands out the live dictionary, not a copy, so changes a caller makes through it bypass
        /// the duplicate, type and link handling of CreateElement and DeleteElement.
        /// </summary>
        public IDictionary<string, IElement> Elements {
            get { return m_ElementCollection; }
        }
        #endregion
        #endregion

        #region IProjectComponent implementation
        /// <summary>
        /// The project-component request to clear is served by Clear, so the root survives it.
        /// </summary>
        void IProjectComponent.ClearDataStructure() {
            Clear();
        }

        /// <summary>
        /// Always returns null, and the setter discards any value it is given.
        /// </summary>
        object IProjectComponent.DataObject {
            get {
                return null;
            }
            set {
            }
        }

        /// <summary>
        /// Maps a serialized assembly name and type name to a current type; for example, assembly
        /// torneTec.FlexRayMM.DataManager with type torneTec.FlexRayMM.DataManager.InternalData.ECU
        /// gives the FlexRayDataModel ECU class. Unknown pairs give null. Both assembly checks use
        /// a case-sensitive String.Compare that must return 0.
        /// </summary>
        public Type GetDeserializationType(AssemblyName assemblyName, string typeName) {
            Type type = null;

            // support for all FlexRayDataModel before 1.2.0.0
            if (String.Compare(
                    "torneTec.FlexRayMM.DataManager",
                    assemblyName.Name) == 0 ||
                String.Compare(
                    "torneTec.FlexRayMM.FlexRayDataModel",
                    assemblyName.Name) == 0) {
                // Each element class is listed twice, under its older DataManager.InternalData
                // name and its current FlexRayDataModel name, and both map to the same current
                // type.
                switch (typeName) {
                    case "torneTec.FlexRayMM.DataManager.InternalData.DataStructure": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.DataStructure);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.DataStructure": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.DataStructure);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.Channel": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Channel);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.Channel": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Channel);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.Cluster": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Cluster);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.Cluster": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Cluster);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.CommunicationController": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.CommunicationController);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.CommunicationController": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.CommunicationController);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.ECU": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.ECU);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.ECU": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.ECU);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.HILApplicationTask": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILApplicationTask);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.HILApplicationTask": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILApplicationTask);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.HILCCBuffer": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILCCBuffer);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.HILCCBuffer": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILCCBuffer);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.HILCommunicationTask": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILCommunicationTask);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.HILCommunicationTask": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILCommunicationTask);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.HILFrame": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILFrame);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.HILFrame": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILFrame);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.HILGroundStateTask": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILGroundStateTask);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.HILGroundStateTask": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILGroundStateTask);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.HILInPort": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILInPort);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.HILInPort": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILInPort);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.HILOutPort": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILOutPort);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.HILOutPort": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILOutPort);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.HILSignal": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILSignal);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.HILSignal": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILSignal);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.HILSignalInstance": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILSignalInstance);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.HILSignalInstance": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILSignalInstance);
                            break;
                        }
                    // Only the older InternalData spelling of EDataStructureType is listed in this
                    // block; the current spelling is handled by the interfaces block below.
                    case "torneTec.FlexRayMM.DataManager.InternalData.EDataStructureType": {
                            type = typeof(EDataStructureType);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.Root": {
                            type = typeof(Root);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.Root": {
                            type = typeof(Root);
                            break;
                        }
                    case "torneTec.FlexRayMM.DataManager.InternalData.HILLPDU": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILLPDU);
                            break;
                        }
                    case "torneTec.FlexRayMM.FlexRayDataModel.HILLPDU": {
                            type = typeof(torneTec.FlexRayMM.FlexRayDataModel.HILLPDU);
                            break;
                        }
                    // Resets to null so that the interfaces block below gets a chance to resolve
                    // the name.
                    default: {
                            type = null;
                            break;
                        }
                }
            }

            // Runs only when the first block found nothing. Its assembly names never equal the
            // ones tested above, so in practice only one of the two switches does any matching for
            // a given call.
            if (type == null) {
                if (String.Compare(
                        "torneTec.FlexRayMM.DataManager.Interfaces",
                        assemblyName.Name) == 0 ||
                    String.Compare(
                        "torneTec.FlexRayMM.FlexRayDataModel.Interfaces",
                        assemblyName.Name) == 0) {
                    // Maps enums and IElement from the older DataManager.Interfaces names and the
                    // current FlexRayDataModel.Interfaces names onto the current interface types.
                    switch (typeName) {
                        case "torneTec.FlexRayMM.DataManager.Interfaces.EElementType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EElementType);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EElementType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EElementType);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.EStartupSyncMode": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EStartupSyncMode);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EStartupSyncMode": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EStartupSyncMode);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.ETransmissionMode": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ETransmissionMode);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ETransmissionMode": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ETransmissionMode);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.ECommunciationTaskType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ECommunciationTaskType);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ECommunciationTaskType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ECommunciationTaskType);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.EBufferDirection": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EBufferDirection);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EBufferDirection": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EBufferDirection);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.EFrameTriggeringType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EFrameTriggeringType);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EFrameTriggeringType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EFrameTriggeringType);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.EBufferingType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EBufferingType);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EBufferingType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EBufferingType);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.EFrameContentType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EFrameContentType);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EFrameContentType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EFrameContentType);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.ESupportedCCType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ESupportedCCType);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ESupportedCCType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ESupportedCCType);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.IElement": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.IElement);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.IElement": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.IElement);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.EFrameDirection": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EFrameDirection);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EFrameDirection": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EFrameDirection);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.ESupportedBoardType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ESupportedBoardType);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ESupportedBoardType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ESupportedBoardType);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.ESupportedIOBoardType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ESupportedIOBoardType);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ESupportedIOBoardType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.ESupportedIOBoardType);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.EBufferTransmissionMode": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EBufferTransmissionMode);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EBufferTransmissionMode": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EBufferTransmissionMode);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.EBitCountingPolicyType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EBitCountingPolicyType);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EBitCountingPolicyType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EBitCountingPolicyType);
                                break;
                            }
                        case "torneTec.FlexRayMM.DataManager.Interfaces.EFlexRayKeySlotType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EFlexRayKeySlotType);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EFlexRayKeySlotType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EFlexRayKeySlotType);
                                break;
                            }
                        // These last two enums are listed only under their current names, so their
                        // older DataManager.Interfaces spellings resolve to null.
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EDataStructureType": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EDataStructureType);
                                break;
                            }
                        case "torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EDataTypeTypes": {
                                type = typeof(torneTec.FlexRayMM.FlexRayDataModel.Interfaces.EDataTypeTypes);
                                break;
                            }
                        default: {
                                type = null;
                                break;
                            }
                    }
                }
            }

            // Null means neither the assembly name nor the type name matched any entry above.
            return type;
        }
        #endregion

        #region members
        // note: beware this is used in serialization!
        protected IDictionary<string, IElement> m_ElementCollection;
        /// <summary>
        /// Handed to the root and to every element made by CreateElement, and passed again by
        /// RebuildStructureAndUpdate. It is not written by GetObjectData.
        /// </summary>
        protected SendMessage m_SendMessage;
        /// <summary>
        /// The same object is also stored in m_ElementCollection under its own id, so it appears in
        /// GetElements scans and is found by GetElement.
        /// </summary>
        protected IElementSuperUser m_Root;
        /// <summary>
        /// Set once by the constructor, the serialization constructor or CopyTo, and used by
        /// CreateElement to choose between the HIL-only and Declaration-only element kinds.
        /// </summary>
        protected EDataStructureType m_DataStructureType;
        #endregion
    }
}
