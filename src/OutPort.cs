using System;
using System.Collections.Generic;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    /// <summary>
    /// The <see cref="OutPort"/> class represents a "OutPort" element on the application level.
    /// It derives from <see cref="Element"/>.
    /// </summary>
    [Serializable]
    internal class OutPort : Element
    {
        #region Data Members

        /// <summary>
        /// Implements the ECU field. It is a <see cref="List{IElement}"/>.
        /// </summary>
        protected IList<IElement> m_ECU;

        /// <summary>
        /// Implements the CommunicationController field. It is a <see cref="List{IElement}"/>.
        /// </summary>
        protected IList<IElement> m_CommunicationController;

        /// <summary>
        /// Implements the ECUFrame field. It is a <see cref="List{IElement}"/>.
        /// </summary>
        protected IList<IElement> m_ECUFrame;

        /// <summary>
        /// Implements the ECULPDU field. It is a <see cref="List{IElement}"/>.
        /// </summary>
        protected IList<IElement> m_ECULPDU;

        /// <summary>
        /// Implements the ECUSignalInstance field. It is a <see cref="List{IElement}"/>.
        /// </summary>
        protected IList<IElement> m_ECUSignalInstance;

        /// <summary>
        /// Implements the Channel field. It is a <see cref="List{IElement}"/>.
        /// </summary>
        private IList<IElement> m_Channel;

        #endregion

        #region Constructors and destructor
        /// <summary>
        /// The class constructor.
        /// </summary>
        /// <param name = "id">Is the element's Id.</param>	
        /// <param name = "sendMessage"> The callback to send change notifications.</param>
        public OutPort(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            m_Type = EElementType.OutPort;
            m_ECU = new List<IElement>();
            m_CommunicationController = new List<IElement>();
            m_ECUFrame = new List<IElement>();
            m_ECULPDU = new List<IElement>();
            m_ECUSignalInstance = new List<IElement>();
            m_Channel = new List<IElement>();
            CreateParameters();
        }

        /// <summary>
        /// The class constructor.
        /// </summary>
        /// <param name = "info">Is the <see cref="SerializationInfo"/> required for deserialization.</param>
        /// <param name = "context">Is the <see cref="StreamingContext"/> required for deserialization.</param> 
        public OutPort(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            try
            {
                // The ECU, CommunicationController and Channel lists are read here. These are the
                // same keys that GetObjectData writes; older saved data may have no channel list.
                // The frame, LPDU and signal instance lists are not saved and start empty.
                m_ECU = (IList<IElement>)info.GetValue("m_ECU", typeof(IList<IElement>));
                m_CommunicationController = (IList<IElement>)info.GetValue("m_CommunicationController", typeof(IList<IElement>));
                object value;
                m_Channel = m_DeserializedParametes.TryGetValue("m_Channel", out value) ? (IList<IElement>)value : new List<IElement>();
                m_ECUFrame = new List<IElement>();
                m_ECULPDU = new List<IElement>();
                m_ECUSignalInstance = new List<IElement>();
            }
            catch
            {
                throw new SerializationException();
            }
        }

        /// <summary>
        /// Rebuildes the connections from Parent to Child and back.
        /// </summary>
        /// <param name="sendMessage">Method to send change notification.</param>
        public override void RebuildInterconnections(SendMessage sendMessage)
        {
            // The three serialized parent lists are relinked after the base has rebuilt its own
            // connections.
            base.RebuildInterconnections(sendMessage);

            AddListToParents(m_ECU);
            AddListToParents(m_CommunicationController);
            AddListToParents(m_Channel);
        }

        #endregion

        #region Members of ISerializable

        /// <summary>
        /// Is used by the framework for serialization.
        /// </summary>
        /// <param name= "info">Is the <see cref= "SerializationInfo"/> required for serialization.</param>
        /// <param name= "context">Is the <see cref= "StreamingContext"/> required for serialization.</param> 
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These keys pair with the ones read in the deserialization constructor; a change
            // to one side must be made on both.
            info.AddValue("m_ECU", (object)m_ECU);
            info.AddValue("m_CommunicationController", (object)m_CommunicationController);
            info.AddValue("m_Channel", (object)m_Channel);
            // The base adds its own entries last into the same SerializationInfo.
            base.GetObjectData(info, context);
        }
        #endregion

        #region IElement Members

        /// <summary>
        /// Gets the collection of children that are element of argument childType.
        /// </summary>
        /// <param name="childType">Is a <see cref="EElementType"/> value representing a valid child type for this element.</param>
        /// <returns>A <see cref="IList{IElement}"/> that represents the collection which can be used to access the child elements.</returns>
        /// <exception cref="IncorrectElementTypeException">Is thrown if an invalid child type has been passed.</exception>
        public override IList<IElement> GetChildren(EElementType childType)
        {
            IList<IElement> returnValue;
            switch (childType)
            {
                // ECUFrame, ECULPDU and ECUSignalInstance are kept in lists. The HIL child kinds
                // are valid but not tracked here.
                case EElementType.ECUFrame:
                    {
                        returnValue = m_ECUFrame;
                        break;
                    }
                case EElementType.ECULPDU:
                    {
                        returnValue = m_ECULPDU;
                        break;
                    }
                // HILSignalInstance is an accepted kind, but it returns null instead of throwing.
                // Callers must check for null before using the result.
                case EElementType.HILSignalInstance:
                    {
                        returnValue = null;
                        break;
                    }
                // HILFrame returns null in the same way as the other HIL child kinds.
                case EElementType.HILFrame:
                    {
                        returnValue = null;
                        break;
                    }
                // HILLPDU returns null in the same way as the other HIL child kinds.
                case EElementType.HILLPDU:
                    {
                        returnValue = null;
                        break;
                    }
                case EElementType.ECUSignalInstance:
                    {
                        returnValue = m_ECUSignalInstance;
                        break;
                    }
                default:
                    {
                        throw new IncorrectElementTypeException(childType);
                    }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the collection of parents that are element of argument parentType.
        /// </summary>
        /// <param name="parentType">Is a <see cref="EElementType"/> value representing the parent's type.</param>
        /// <returns>Represents the collection of parent elements of the specified type.</returns>
        /// <exception cref="IncorrectElementTypeException">Is thrown if an invalid parent type has been passed.</exception>
        public override IList<IElement> GetParents(EElementType parentType)
        {
            // CommunicationController, ECU and Channel are tracked in lists. HILCommunicationTask
            // is accepted but not stored.
            IList<IElement> returnValue;
            switch (parentType)
            {
                case EElementType.CommunicationController:
                    {
                        returnValue = m_CommunicationController;
                        break;
                    }
                case EElementType.ECU:
                    {
                        returnValue = m_ECU;
                        break;
                    }
                case EElementType.HILCommunicationTask:
                    {
                        // HILCommunicationTask is a valid parent kind that returns null rather
                        // than throwing.
                        returnValue = null;
                        break;
                    }
                case EElementType.Channel:
                    {
                        returnValue = m_Channel;
                        break;
                    }
                default:
                    {
                        throw new IncorrectElementTypeException(parentType);
                    }
            }
            return returnValue;
        }

        /// <summary>
        /// Registers a child element of this element.
        /// </summary>
        /// <param name="childElement">Is an element of a valid child type for this element.</param>
        /// <exception cref="IncorrectElementTypeException">Is thrown if an invalid child type has been passed.</exception>
        public override void RegisterChild(IElementSuperUser childElement)
        {
            // The child is stored by its IElement view, matching the type of the lists.
            IElement childElementAsIElement = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.ECUFrame:
                    {
                        m_ECUFrame.Add(childElementAsIElement);
                        break;
                    }
                case EElementType.ECULPDU:
                    {
                        m_ECULPDU.Add(childElementAsIElement);
                        break;
                    }
                // The HIL child kinds are accepted without being stored. No exception is thrown,
                // and the base still registers the child.
                case EElementType.HILSignalInstance:
                    {
                        break;
                    }
                case EElementType.HILFrame:
                    {
                        break;
                    }
                case EElementType.HILLPDU:
                    {
                        break;
                    }
                case EElementType.ECUSignalInstance:
                    {
                        m_ECUSignalInstance.Add(childElementAsIElement);
                        break;
                    }
                default:
                    {
                        throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
                    }
            }

            // Only the kinds that fall through to the default case throw; all listed kinds reach
            // the base.
            base.RegisterChild(childElement);
        }

        /// <summary>
        /// Unregisters a child element of this element.
        /// </summary>
        /// <param name="childElement">Is an element of a valid child type for this element.</param>
        /// <exception cref="IncorrectElementTypeException">Is thrown if an invalid child type has been passed.</exception>
        public override void UnregisterChild(IElementSuperUser childElement)
        {
            IElement childElementAsIElement = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.ECUFrame:
                    {
                        m_ECUFrame.Remove(childElementAsIElement);
                        break;
                    }
                case EElementType.ECULPDU:
                    {
                        m_ECULPDU.Remove(childElementAsIElement);
                        break;
                    }
                // The HIL child kinds have nothing to remove here, but the base is still told to
                // unregister them.
                case EElementType.HILSignalInstance:
                    {
                        break;
                    }
                case EElementType.HILFrame:
                    {
                        break;
                    }
                case EElementType.HILLPDU:
                    {
                        break;
                    }
                case EElementType.ECUSignalInstance:
                    {
                        m_ECUSignalInstance.Remove(childElementAsIElement);
                        break;
                    }
                default:
                    {
                        throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
                    }
            }

            base.UnregisterChild(childElement);
        }

        /// <summary>
        /// Registers a parent element of this element.
        /// </summary>
        /// <param name="parentElement">Is an element of a valid parent type for this element.</param>
        /// <exception cref="IncorrectElementTypeException">Is thrown if an invalid parent type has been passed.</exception>
        public override void RegisterParent(IElementSuperUser parentElement)
        {
            // The parent is stored by its IElement view, matching the type of the lists.
            IElement parentElementAsIElement = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.CommunicationController:
                    {
                        m_CommunicationController.Add(parentElementAsIElement);
                        break;
                    }
                case EElementType.ECU:
                    {
                        m_ECU.Add(parentElementAsIElement);
                        break;
                    }
                // HILCommunicationTask is accepted as a parent but kept in no list, so GetParents
                // returns null for it.
                case EElementType.HILCommunicationTask:
                    {
                        break;
                    }
                // Channel parents are tracked in their own list.
                case EElementType.Channel:
                    {
                        m_Channel.Add(parentElementAsIElement);
                        break;
                    }
                default:
                    {
                        throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
                    }
            }

            // The base registers the parent after the matching list has been updated.
            base.RegisterParent(parentElement);
        }

        /// <summary>
        /// Unregisters a parent element of this element.
        /// </summary>
        /// <param name="parentElement">Is an element of a valid parent type for this element.</param>
        /// <exception cref="IncorrectElementTypeException">Is thrown if an invalid parent type has been passed.</exception>
        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement parentElementAsIElement = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.CommunicationController:
                    {
                        m_CommunicationController.Remove(parentElementAsIElement);
                        break;
                    }
                case EElementType.ECU:
                    {
                        m_ECU.Remove(parentElementAsIElement);
                        break;
                    }
                // HILCommunicationTask has nothing to remove locally, but the base is still told
                // to unregister it.
                case EElementType.HILCommunicationTask:
                    {
                        break;
                    }
                case EElementType.Channel:
                    {
                        // List.Remove removes only the first match and ignores a parent that is
                        // not in the list.
                        m_Channel.Remove(parentElementAsIElement);
                        break;
                    }
                default:
                    {
                        throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
                    }
            }

            base.UnregisterParent(parentElement);
        }
        #endregion
    }
}
