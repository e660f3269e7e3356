using System;
using System.Collections.Generic;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;
using System.Security.Permissions;
using System.Globalization;
using System.Runtime.Serialization;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    /// <summary>
    /// The <see cref="HILLPDU"/> class represents a HIL LPDU element on the application level.
    /// It derives from <see cref="Element"/>.
    /// </summary>
    [Serializable]
    internal class HILLPDU : Element
    {
        /// <summary>
        /// Implements the <see cref="Element"/>'s ECULPDUId parameter.
        /// </summary>
        private IParameter m_ECULPDUId;

        /// <summary>
        /// Set the parameter "ECULPDURef".
        /// </summary>
        private IParameter m_ECULPDURef;

        /// <summary>
        /// Set the parameter "FillBit".
        /// </summary>
        private IParameter m_FillBit;

        /// <summary>
        /// Set the parameter "FlexRayKeyFrameType".
        /// </summary>
        private IParameter m_FlexRayKeyFrameType;

        /// <summary>
        /// Set the parameter "TransmissionMode".
        /// </summary>
        private IParameter m_TransmissionMode;

        /// <summary>
        /// Set the parameter "IsSWDisableable".
        /// </summary>
        private IParameter m_IsSWDisableable;

        /// <summary>
        /// Set the parameter "IsHWDisableable".
        /// </summary>
        private IParameter m_IsHWDisableable;

        /// <summary>
        /// Implements the HILCCBuffer field. It is a <see cref="List{IElement}"/>.
        /// </summary>
        private IList<IElement> m_HILCCBuffer;

        /// <summary>
        /// Implements the parameter "IsTXPayloadLengthManipulable".
        /// </summary>
        private IParameter m_IsTXPayloadLengthManipulable;

        /// <summary>
        /// Implements the parameter "IsRXPayloadLengthManipulable".
        /// </summary>
        private IParameter m_IsRXPayloadLengthManipulable;

        /// <summary>
        /// Implements the HILOutPort field. It is a <see cref="List{IElement}"/>.
        /// </summary>
        private IList<IElement> m_HILOutPort;

        /// <summary>
        /// Implements the HILInPort field. It is a <see cref="List{IElement}"/>.
        /// </summary>
        private IList<IElement> m_HILInPort;

        /// <summary>
        /// Implements the HILFrame field. It is a <see cref="List{IElement}"/>.
        /// </summary>
        private IList<IElement> m_HILFrame;

        /// <summary>
        /// Implements the HILCommunicationTask field. It is a <see cref="List{IElement}"/>.
        /// </summary>
        private IList<IElement> m_HILCommunicationTask;

        #region Constructors and destructor
        /// <summary>
        /// The class constructor.
        /// </summary>
        /// <param name = "id">Is the element's Id.</param>
        /// <param name = "sendMessage"> The callback to send change notifications.</param>
        public HILLPDU(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            m_Type = EElementType.HILLPDU;
            m_HILCCBuffer = new List<IElement>();
            m_HILOutPort = new List<IElement>();
            m_HILInPort = new List<IElement>();
            m_HILFrame = new List<IElement>();
            m_HILCommunicationTask = new List<IElement>();

            CreateParameters();
        }

        /// <summary>
        /// The class constructor.
        /// </summary>
        /// <param name = "info">Is the <see cref="SerializationInfo"/> required for deserialization.</param>
        /// <param name = "context">Is the <see cref="StreamingContext"/> required for deserialization.</param> 
        public HILLPDU(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            try
            {
                // The relation lists are restored first. CreateParameters then builds every
                // parameter with its default, and the stored values below overwrite those defaults
                // one by one.
                m_HILCCBuffer = (IList<IElement>)info.GetValue("m_HILCCBuffer", typeof(IList<IElement>));
                m_HILOutPort = (IList<IElement>)info.GetValue("m_HILOutPort", typeof(IList<IElement>));
                m_HILInPort = (IList<IElement>)info.GetValue("m_HILInPort", typeof(IList<IElement>));
                m_HILFrame = (IList<IElement>)info.GetValue("m_HILFrame", typeof(IList<IElement>));
                m_HILCommunicationTask = (IList<IElement>)info.GetValue("m_HILCommunicationTask", typeof(IList<IElement>));
                CreateParameters();
                object val;
                // A fixed en-US culture makes Convert.ToString and Convert.ToBoolean read stored
                // values the same way whatever the machine's culture is.
                IFormatProvider provider = CultureInfo.GetCultureInfo("en-US");
                // Each stored parameter key is optional. If a key is missing or holds null, the
                // parameter keeps the default that CreateParameters gave it, so data saved without
                // that key still loads.
                if (m_DeserializedParametes.TryGetValue("m_ECULPDUId", out val) && val != null)
                {
                    m_ECULPDUId.Value = Convert.ToString(val, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_TransmissionMode", out val) && val != null)
                {
                    // This is an unboxing cast, so the stored object must be exactly an
                    // ETransmissionMode. Any other type throws here and is turned into a
                    // SerializationException below.
                    m_TransmissionMode.Value = (ETransmissionMode)val;
                }
                if (m_DeserializedParametes.TryGetValue("m_FlexRayKeyFrameType", out val) && val != null)
                {
                    m_FlexRayKeyFrameType.Value = (EFlexRayKeySlotType)val;
                }
                // The "RW" keys hold the Configurable flag of a parameter, not its value. They are
                // read separately so the flag can be restored even when no value was stored.
                if (m_DeserializedParametes.TryGetValue("m_FlexRayKeyFrameTypeRW", out val) && val != null)
                {
                    m_FlexRayKeyFrameType.Configurable = Convert.ToBoolean(val, provider);
                }
                DeserializeBoolean(ref m_FillBit, "m_FillBit");
                // The software and hardware disable flags are nullable booleans. They change from
                // their null default only when a non-null stored value is present.
                if (m_DeserializedParametes.TryGetValue("m_IsSWDisableable", out val) && val != null)
                {
                    m_IsSWDisableable.Value = Convert.ToBoolean(val, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_IsHWDisableable", out val) && val != null)
                {
                    m_IsHWDisableable.Value = Convert.ToBoolean(val, provider);
                }
                // The RX value and its Configurable flag are restored independently; either may be
                // missing.
                if (m_DeserializedParametes.TryGetValue("m_IsRXPayloadLengthManipulable", out val) && val != null)
                {
                    m_IsRXPayloadLengthManipulable.Value = Convert.ToBoolean(val, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_IsRXPayloadLengthManipulableRW", out val) && val != null)
                {
                    m_IsRXPayloadLengthManipulable.Configurable = Convert.ToBoolean(val, provider);
                }
                // The TX value and its Configurable flag are restored the same way as the RX pair
                // above.
                if (m_DeserializedParametes.TryGetValue("m_IsTXPayloadLengthManipulable", out val) && val != null)
                {
                    m_IsTXPayloadLengthManipulable.Value = Convert.ToBoolean(val, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_IsTXPayloadLengthManipulableRW", out val) && val != null)
                {
                    m_IsTXPayloadLengthManipulable.Configurable = Convert.ToBoolean(val, provider);
                }
            }
            catch
            {
                // Any failure in this block, such as a missing list key, a failed cast or a failed
                // conversion, comes out as a bare SerializationException. The original exception
                // is not passed on.
                throw new SerializationException();
            }
        }

        /// <summary>
        /// Rebuildes the connections from Parent to Child and back.
        /// </summary>
        /// <param name="sendMessage">Method to send change notification.</param>
        public override void RebuildInterconnections(SendMessage sendMessage)
        {
            // The base relinks first. After that, every list restored from the stream is walked so
            // that each linked element also holds a back reference to this one.
            base.RebuildInterconnections(sendMessage);

            // These four lists are the parent kinds accepted by GetParents and RegisterParent.
            AddListToParents(m_HILCCBuffer);
            AddListToParents(m_HILOutPort);
            AddListToParents(m_HILCommunicationTask);
            AddListToParents(m_HILInPort);

            // HILFrame is the only child kind; it matches GetChildren and RegisterChild.
            AddListToChildren(m_HILFrame);
        }

        #endregion

        #region Protected methods and procedures

        /// <summary>
        /// Creates the element's <see cref="Parameter"/>s and adds them to the parameter collection.
        /// </summary>
        protected void CreateParameters()
        {
            // Each parameter is added under its own Id, so the Ids must stay unique within this
            // element. A null default means the parameter has no value until one is set or
            // deserialized.
            m_ECULPDUId = new Parameter("ECULPDUId", typeof(string), string.Empty, false, m_SendMessage);
            m_ParametersCollection.Add(m_ECULPDUId.Id, m_ECULPDUId);

            m_ECULPDURef = new Parameter("ECULPDURef", typeof(IElement), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_ECULPDURef.Id, m_ECULPDURef);

            // A new element starts in Continuous mode. On load this default is replaced only when
            // "m_TransmissionMode" is stored.
            m_TransmissionMode = new Parameter("TransmissionMode", typeof(ETransmissionMode), ETransmissionMode.Continuous, true, m_SendMessage);
            m_ParametersCollection.Add(m_TransmissionMode.Id, m_TransmissionMode);

            // The key frame type has no default, so it stays null until it is set or restored.
            m_FlexRayKeyFrameType = new Parameter("FlexRayKeyFrameType", typeof(EFlexRayKeySlotType), null, true, m_SendMessage);
            m_ParametersCollection.Add(m_FlexRayKeyFrameType.Id, m_FlexRayKeyFrameType);

            m_FillBit = new Parameter("FillBit", typeof(bool), false, true, m_SendMessage);
            m_ParametersCollection.Add(m_FillBit.Id, m_FillBit);

            m_IsSWDisableable = new Parameter("IsSWDisableable", typeof(bool), null, true, m_SendMessage);
            m_ParametersCollection.Add(m_IsSWDisableable.Id, m_IsSWDisableable);

            m_IsHWDisableable = new Parameter("IsHWDisableable", typeof(bool), null, true, m_SendMessage);
            m_ParametersCollection.Add(m_IsHWDisableable.Id, m_IsHWDisableable);

            // The RX and TX payload-length flags start as not configurable. Their Configurable
            // state is saved and restored through the "RW" keys.
            m_IsRXPayloadLengthManipulable = new Parameter("IsRXPayloadLengthManipulable", typeof(bool), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_IsRXPayloadLengthManipulable.Id, m_IsRXPayloadLengthManipulable);

            m_IsTXPayloadLengthManipulable = new Parameter("IsTXPayloadLengthManipulable", typeof(bool), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_IsTXPayloadLengthManipulable.Id, m_IsTXPayloadLengthManipulable);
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
            // These key strings must match the ones read in the deserialization constructor
            // exactly. Renaming a key on one side only breaks the loading of saved data.
            info.AddValue("m_HILCCBuffer", (object)m_HILCCBuffer);
            info.AddValue("m_HILOutPort", (object)m_HILOutPort);
            info.AddValue("m_HILInPort", (object)m_HILInPort);
            info.AddValue("m_HILFrame", (object)m_HILFrame);
            info.AddValue("m_HILCommunicationTask", (object)m_HILCommunicationTask);
            info.AddValue("m_ECULPDUId", (object)m_ECULPDUId.Value);
            // Parameter values are stored as plain objects. An enum value therefore has to come
            // back as the same enum type for the cast in the constructor to succeed.
            info.AddValue("m_TransmissionMode", m_TransmissionMode.Value);
            info.AddValue("m_FillBit", (object)m_FillBit.Value);
            info.AddValue("m_FlexRayKeyFrameType", (object)m_FlexRayKeyFrameType.Value);
            info.AddValue("m_FlexRayKeyFrameTypeRW", m_FlexRayKeyFrameType.Configurable);
            info.AddValue("m_IsSWDisableable", (object)m_IsSWDisableable.Value);
            info.AddValue("m_IsHWDisableable", (object)m_IsHWDisableable.Value);
            info.AddValue("m_IsRXPayloadLengthManipulable", (object)m_IsRXPayloadLengthManipulable.Value);
            // The Configurable flag is saved next to the value under a separate "RW" key, so a
            // reload can restore both.
            info.AddValue("m_IsRXPayloadLengthManipulableRW", m_IsRXPayloadLengthManipulable.Configurable);
            info.AddValue("m_IsTXPayloadLengthManipulable", (object)m_IsTXPayloadLengthManipulable.Value);
            info.AddValue("m_IsTXPayloadLengthManipulableRW", m_IsTXPayloadLengthManipulable.Configurable);
            // The base adds its own entries after this element's entries. All keys share one
            // SerializationInfo, so they must not clash with the base keys.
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
            // HILFrame is the only child kind; any other kind throws rather than returning an
            // empty list.
            IList<IElement> returnValue;
            switch (childType)
            {
                case EElementType.HILFrame:
                    {
                        // The live list is returned, not a copy, so a caller that changes it
                        // changes this element's relations.
                        returnValue = m_HILFrame;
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
            // The four accepted parent kinds each map to their own list; any other kind throws.
            IList<IElement> returnValue;
            switch (parentType)
            {
                case EElementType.HILCCBuffer:
                    {
                        returnValue = m_HILCCBuffer;
                        break;
                    }
                case EElementType.HILOutPort:
                    {
                        returnValue = m_HILOutPort;
                        break;
                    }
                case EElementType.HILInPort:
                    {
                        returnValue = m_HILInPort;
                        break;
                    }
                case EElementType.HILCommunicationTask:
                    {
                        returnValue = m_HILCommunicationTask;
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
            // The child is stored by its IElement view, the same type the lists hold and that
            // GetChildren returns.
            IElement childElementAsIElement = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.HILFrame:
                    {
                        m_HILFrame.Add(childElementAsIElement);
                        break;
                    }
                default:
                    {
                        throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
                    }
            }

            // The type check runs before the base call, so an invalid child throws before the base
            // registers anything.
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
                case EElementType.HILFrame:
                    {
                        m_HILFrame.Remove(childElementAsIElement);
                        break;
                    }
                default:
                    {
                        throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
                    }
            }

            // As in RegisterChild, an invalid type throws before the base is told to unregister.
            base.UnregisterChild(childElement);
        }

        /// <summary>
        /// Registers a parent element of this element.
        /// </summary>
        /// <param name="parentElement">Is an element of a valid parent type for this element.</param>
        /// <exception cref="IncorrectElementTypeException">Is thrown if an invalid parent type has been passed.</exception>
        public override void RegisterParent(IElementSuperUser parentElement)
        {
            // Registering the same parent twice adds it twice, because List.Add does not check for
            // duplicates.
            IElement parentElementAsIElement = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.HILCCBuffer:
                    {
                        m_HILCCBuffer.Add(parentElementAsIElement);
                        break;
                    }
                case EElementType.HILOutPort:
                    {
                        m_HILOutPort.Add(parentElementAsIElement);
                        break;
                    }
                case EElementType.HILInPort:
                    {
                        m_HILInPort.Add(parentElementAsIElement);
                        break;
                    }
                case EElementType.HILCommunicationTask:
                    {
                        m_HILCommunicationTask.Add(parentElementAsIElement);
                        break;
                    }
                default:
                    {
                        throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
                    }
            }

            // The base is called only after the matching list has been updated.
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
                case EElementType.HILCCBuffer:
                    {
                        // List.Remove removes only the first match. A parent that is not in the
                        // list is ignored without error.
                        m_HILCCBuffer.Remove(parentElementAsIElement);
                        break;
                    }
                case EElementType.HILOutPort:
                    {
                        m_HILOutPort.Remove(parentElementAsIElement);
                        break;
                    }
                case EElementType.HILInPort:
                    {
                        m_HILInPort.Remove(parentElementAsIElement);
                        break;
                    }
                case EElementType.HILCommunicationTask:
                    {
                        m_HILCommunicationTask.Remove(parentElementAsIElement);
                        break;
                    }
                default:
                    {
                        throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
                    }
            }

            // The base is told only after the matching list has been updated.
            base.UnregisterParent(parentElement);
        }
        #endregion
    }
}
