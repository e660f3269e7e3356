using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Runtime.Serialization;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    /// <summary>
    /// FlexRay Virtual hardware in the loop (VHIL) task element of the FlexRay data model
    /// </summary>
    [Serializable]
    class HILCommunicationTask : HILTask
    {
        #region Parameters

        private IParameter m_TaskType;

        #endregion

        #region Interconnections
        
        private IList<IElement> m_HILApplicationTask;
        private IList<IElement> m_HILInPort;
        private IList<IElement> m_HILOutPort;
        private IList<IElement> m_HILLPDU;
        private IList<IElement> m_HILFrame;

        #endregion

        #region Relations

        /// <summary>
        /// Dictionary contains FlexRay direction of each assigned FlexRay Frame.
        /// key - HILFrame, value -  EFrameDirection specifies the direction of the assigned FlexRay frame from the perspective of the task type 
        /// </summary>
        private IParameter m_HILFrameDirection;
        #endregion
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Element identifier</param>
        public HILCommunicationTask(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            m_Type = EElementType.HILCommunicationTask;

            // The application task list starts with capacity 1, but RegisterParent does not limit
            // how many are added.
            m_HILApplicationTask = new List<IElement>(1);
            m_HILInPort = new List<IElement>();
            m_HILOutPort = new List<IElement>();
            m_HILFrame = new List<IElement>();
            m_HILLPDU = new List<IElement>();

            CreateParameters();
        }

        /// <summary>
        /// Constructor for restoring the element after deserialization</summary>
        /// <param name="info">Serialization informations</param>
        /// <param name="context">Serialization context</param>
        public HILCommunicationTask(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            try
            {
                m_HILApplicationTask = (IList<IElement>)info.GetValue("m_HILApplicationTask", typeof(IList<IElement>));

                m_HILInPort = (IList<IElement>)info.GetValue("m_HILInPort", typeof(IList<IElement>));

                m_HILOutPort = (IList<IElement>)info.GetValue("m_HILOutPort", typeof(IList<IElement>));

                m_HILFrame = (IList<IElement>)info.GetValue("m_HILFrame", typeof(IList<IElement>));

                object deserializedValue;

                // Older saved data may lack the HILLPDU list. Its presence is checked so that
                // loading does not throw.
                if (m_DeserializedParametes.TryGetValue("m_HILLPDU", out deserializedValue))
                {
                    m_HILLPDU = (IList<IElement>)info.GetValue("m_HILLPDU", typeof(IList<IElement>));
                }
                else
                {
                    m_HILLPDU = new List<IElement>();
                }

                // The defaults are created first, including the empty frame direction dictionary.
                // Saved values then replace only the keys that are present and non-null.
                CreateParameters();

                if (m_DeserializedParametes.TryGetValue("m_TaskType", out deserializedValue) && deserializedValue != null)
                {
                    m_TaskType.Value = (ECommunciationTaskType)deserializedValue;
                }
                if (m_DeserializedParametes.TryGetValue("m_HILFrameDirection", out deserializedValue) && deserializedValue != null)
                {
                    // The saved dictionary replaces the empty default. Its keys are the restored
                    // frame elements.
                    m_HILFrameDirection.Value = (IDictionary<IElement, EFrameDirection>)deserializedValue;
                }
            }
            catch
            {
                // Any failure during the load is rethrown as a plain SerializationException.
                throw new SerializationException();
            }

        }

        #endregion

        #region RebuildInterconnections

        /// <summary>
        /// Rebuild interconnections with deserialized controller 
        /// </summary>
        public override void RebuildInterconnections(SendMessage sendMessage)
        {
            // The base links are restored first. Application tasks are then re-added as parents,
            // and ports, frames and PDUs as children.
            base.RebuildInterconnections(sendMessage);

            AddListToParents(m_HILApplicationTask);
            AddListToChildren(m_HILInPort);
            AddListToChildren(m_HILOutPort);
            AddListToChildren(m_HILFrame); 
            AddListToChildren(m_HILLPDU);


        }

        #endregion

        #region CreateParameters

        /// <summary>
        /// Create element parameters and add it to the parameter collection
        /// </summary>
        protected void CreateParameters()
        {
            // TaskType has no default and stays null until it is set or restored.
            m_TaskType = new Parameter("TaskType", typeof(ECommunciationTaskType), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_TaskType.Id, m_TaskType);

            // The parameter is declared with an IDictionary keyed by HILFrame, but the value given
            // to it is keyed by IElement. The restoring constructor also casts it to the
            // IElement-keyed form.
            m_HILFrameDirection = new Parameter("HILFrameDirection", typeof(IDictionary<HILFrame, EFrameDirection>), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_HILFrameDirection.Id, m_HILFrameDirection);
            // Each new element starts with an empty direction map, so callers find a dictionary
            // here and not null.
            m_HILFrameDirection.Value = new Dictionary<IElement, EFrameDirection>();
        }

        #endregion

        #region GetObjectData

        /// <summary>
        /// Gets serialization informations to serialize the element</summary>
        /// <param name="info">Serialization informations</param>
        /// <param name="context">Serialization context</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_HILApplicationTask", m_HILApplicationTask);
            info.AddValue("m_HILInPort", m_HILInPort);
            info.AddValue("m_HILOutPort", m_HILOutPort);
            info.AddValue("m_HILFrame", m_HILFrame);
            info.AddValue("m_HILLPDU", m_HILLPDU);
            info.AddValue("m_TaskType", m_TaskType.Value);
            // The whole dictionary is stored, with its element keys, alongside the element lists.
            info.AddValue("m_HILFrameDirection", m_HILFrameDirection.Value);

            base.GetObjectData(info, context);
        }
        #endregion

        #region GetChildren

        /// <summary>
        /// Gets all child elements of specified type
        /// </summary>
        /// <param name="childType">Type of child elements</param>
        /// <returns>List of all child elements of specified type</returns>
        public override IList<IElement> GetChildren(EElementType childType)
        {
            IList<IElement> ret;
            switch (childType)
            {
                case EElementType.HILInPort:
                    ret = m_HILInPort;
                    break;
                case EElementType.HILOutPort:
                    ret = m_HILOutPort;
                    break;               
               case EElementType.HILFrame:
                    ret = m_HILFrame;
                    break;
                case EElementType.HILLPDU:
                    ret = m_HILLPDU;
                    break;
                default:
                    throw new IncorrectElementTypeException(childType);
            }
            return ret;
        }

        #endregion

        #region GetParents

        /// <summary>
        /// Returns parent elements of specified type
        /// </summary>
        /// <param name="parentType">Type of parent elements</param>
        /// <returns>List of all parent elements of specified type</returns>
        public override IList<IElement> GetParents(EElementType parentType)
        {
            // Parent types known to HILTask are resolved by the base class first. Only when the
            // base returns null is HILApplicationTask checked, and any other type throws.
            IList<IElement> ret = base.GetParents(parentType);
            if (ret == null)
            {
                switch (parentType)
                {
                    case EElementType.HILApplicationTask:
                        ret = m_HILApplicationTask;
                        break;
                    default:
                        throw new IncorrectElementTypeException(parentType);
                }
            }
            return ret;
        }

        #endregion

        #region RegisterChild

        /// <summary>
        /// Registers the element as a child of this element
        /// </summary>
        /// <param name="childElement">Child element to be registered</param>
        public override void RegisterChild(IElementSuperUser childElement)
        {
            IElement element = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.HILInPort:
                    m_HILInPort.Add(element);
                    break;
                case EElementType.HILOutPort:
                    m_HILOutPort.Add(element);
                    break;               
                case EElementType.HILFrame:
                    m_HILFrame.Add(element);
                    break;
                case EElementType.HILLPDU:
                    m_HILLPDU.Add(element);
                    break;
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            // The child is stored in the list for its type before base registration runs. A
            // duplicate registration adds a second entry.
            base.RegisterChild(childElement);
        }
        #endregion

        #region UnregisterChild

        /// <summary>
        /// Unregisters the element as a child of this element
        /// </summary>
        /// <param name="childElement">Child element to be unregistered</param>
        public override void UnregisterChild(IElementSuperUser childElement)
        {
            IElement element = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.HILInPort:
                    m_HILInPort.Remove(element);
                    break;
                case EElementType.HILOutPort:
                    m_HILOutPort.Remove(element);
                    break;              
                
                case EElementType.HILFrame:
                    m_HILFrame.Remove(element);
                    break;
                case EElementType.HILLPDU:
                    m_HILLPDU.Remove(element);
                    break;
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            // Removing a child does not touch its entry in the frame direction map.
            base.UnregisterChild(childElement);
        }

        #endregion

        #region RegisterParent

        /// <summary>
        /// Registers the element as a parent of this element
        /// </summary>
        /// <param name="parentElement">Parent element to be registered</param>
        public override void RegisterParent(IElementSuperUser parentElement)
        {
            IElement element = parentElement as IElement;
            switch (parentElement.Type)
            {
                // ECU parents are passed to the base class, which keeps them in its ECU list.
                case EElementType.ECU:
                    break;
                case EElementType.HILApplicationTask:
                    m_HILApplicationTask.Add(element);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.RegisterParent(parentElement);
        }
        #endregion

        #region UnregisterParent

        /// <summary>
        /// Unregisters the element as parent of this element
        /// </summary>
        /// <param name="parentElement">Parent element to be unregistered</param>
        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement element = parentElement as IElement;
            switch (parentElement.Type)
            {
                // ECU parents are passed to the base class, which removes them from its ECU list,
                // mirroring RegisterParent.
                case EElementType.ECU:
                    break;
                case EElementType.HILApplicationTask:
                    // Remove takes out only the first matching entry and does nothing if the
                    // element is absent.
                    m_HILApplicationTask.Remove(element);
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.UnregisterParent(parentElement);
        }

        #endregion
    }
}
