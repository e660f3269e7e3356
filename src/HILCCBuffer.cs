/*
 * Represents one buffer element in the data model as thirteen typed parameters plus three lists of
 * linked elements: controller parents, and frame and LPDU children. Both constructors call
 * CreateParameters to build every parameter with its default value. The deserialization
 * constructor then overwrites each default with any non-null value stored under the key of the
 * same name, which GetObjectData writes. RebuildInterconnections passes the restored lists to the
 * base helpers. The Register and Unregister overrides update the matching list before delegating
 * to the base class, and throw for unsupported element types.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Globalization;
using System.Runtime.Serialization;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    /// <summary>
    /// FlexRay Virtual hardware in the loop (VHIL) CC Buffer element of the FlexRay data model
    /// </summary>
    [Serializable]
    class HILCCBuffer : Element
    {
        #region Parameters

        /// <summary>
        /// Each parameter field holds the same object that CreateParameters stores in
        /// m_ParametersCollection under its Id, so a Value set through either reference is seen
        /// through both.
        /// </summary>
        private IParameter m_BufferDirection;
        private IParameter m_FrameTriggeringType;
        private IParameter m_BufferNumber;
        private IParameter m_Channel;        
        private IParameter m_BufferingType;
        private IParameter m_CycleFilteringEnable;
        private IParameter m_CycleCountValue;
        private IParameter m_CycleCountMask;
        private IParameter m_BufferInterruptEnable;
        private IParameter m_FrameContents;        
        private IParameter m_SlotId;
        private IParameter m_PayloadLength;        
        private IParameter m_BufferTransmissionMode;

        #endregion

        #region Interconnections

        /// <summary>
        /// Parent links: only elements of type CommunicationController are added here, by
        /// RegisterParent.
        /// </summary>
        private IList<IElement> m_CommunicationController;
        /// <summary>
        /// Child links, filled by RegisterChild for HILFrame elements and returned as-is by
        /// GetChildren.
        /// </summary>
        private IList<IElement> m_HILFrame;
        /// <summary>
        /// Child links for HILLPDU elements; after deserialization this list may be empty if the
        /// stream had no entry for it.
        /// </summary>
        private IList<IElement> m_HILLPDU;               

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Element identifier</param>
        public HILCCBuffer(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            // The type is set before any parameters are built, so the element reports its type to
            // anything that inspects it during construction.
            m_Type = EElementType.HILCCBuffer;

            // A capacity of 1 is only the initial size; RegisterParent does not limit the count,
            // and the list grows if more controllers are added.
            m_CommunicationController = new List<IElement>(1);

            m_HILFrame = new List<IElement>();
            m_HILLPDU = new List<IElement>();

            // The parameters are given m_SendMessage, so they are created only after the base
            // constructor has run.
            CreateParameters();
        }

        /// <summary>
        /// Constructor for restoring the element after deserialization</summary>
        /// <param name="info">Serialization informations</param>
        /// <param name="context">Serialization context</param>
        public HILCCBuffer(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Every read below is inside one try block; any failure, such as a missing required
            // key or a failed cast or conversion, surfaces as the SerializationException thrown in
            // the catch.
            try
            {
                // GetValue throws when the key is absent, so the controller and frame lists are
                // required in the stream; a missing one makes the whole constructor fail.
                m_CommunicationController = (IList<IElement>)info.GetValue("m_CommunicationController", typeof(IList<IElement>));
                
                m_HILFrame = (IList<IElement>)info.GetValue("m_HILFrame", typeof(IList<IElement>));

                object deserializedValue;

                // The LPDU list is optional. Its key is first checked in m_DeserializedParametes,
                // so a stream without it still loads, with an empty list instead of a failure.
                if (m_DeserializedParametes.TryGetValue("m_HILLPDU", out deserializedValue))
                {
                    m_HILLPDU = (IList<IElement>)info.GetValue("m_HILLPDU", typeof(IList<IElement>));
                }
                else
                {
                    m_HILLPDU = new List<IElement>();
                }

                // Defaults are built first and then selectively overwritten. For example, if the
                // stream has no m_BufferingType, or has null for it, the parameter keeps
                // EBufferingType.Single.
                CreateParameters();
                // A fixed culture makes the Convert calls below read string values the same way
                // whatever the current thread culture is. For example, "True" becomes true and
                // "12" becomes 12u.
                IFormatProvider provider = CultureInfo.GetCultureInfo("en-US");
                
                if (m_DeserializedParametes.TryGetValue("m_BufferDirection", out deserializedValue) && deserializedValue != null)
                {
                    // Enum values are unboxed by a direct cast. A stored value of any other
                    // runtime type throws InvalidCastException, which is turned into
                    // SerializationException.
                    m_BufferDirection.Value = (EBufferDirection)deserializedValue;
                }
                if (m_DeserializedParametes.TryGetValue("m_FrameTriggeringType", out deserializedValue) && deserializedValue != null)
                {
                    m_FrameTriggeringType.Value = (EFrameTriggeringType)deserializedValue;
                }
                if (m_DeserializedParametes.TryGetValue("m_BufferNumber", out deserializedValue) && deserializedValue != null)
                {
                    // Convert.ToUInt32 accepts other numeric types and numeric strings. A negative
                    // value or one above uint.MaxValue, for example -1, throws OverflowException
                    // and loading fails.
                    m_BufferNumber.Value = Convert.ToUInt32(deserializedValue, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_Channel", out deserializedValue) && deserializedValue != null)
                {
                    // Convert.ToString turns any non-null stored object into its string form
                    // before it becomes the channel value.
                    m_Channel.Value = Convert.ToString(deserializedValue, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_BufferingType", out deserializedValue) && deserializedValue != null)
                {
                    m_BufferingType.Value = (EBufferingType)deserializedValue;
                }
                if (m_DeserializedParametes.TryGetValue("m_CycleFilteringEnable", out deserializedValue) && deserializedValue != null)
                {
                    m_CycleFilteringEnable.Value = Convert.ToBoolean(deserializedValue, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_CycleCountValue", out deserializedValue) && deserializedValue != null)
                {
                    m_CycleCountValue.Value = Convert.ToUInt32(deserializedValue, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_CycleCountMask", out deserializedValue) && deserializedValue != null)
                {
                    m_CycleCountMask.Value = Convert.ToUInt32(deserializedValue, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_BufferInterruptEnable", out deserializedValue) && deserializedValue != null)
                {
                    m_BufferInterruptEnable.Value = Convert.ToBoolean(deserializedValue, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_FrameContents", out deserializedValue) && deserializedValue != null)
                {
                    m_FrameContents.Value = (EFrameContentType)deserializedValue;
                }
                if (m_DeserializedParametes.TryGetValue("m_SlotId", out deserializedValue) && deserializedValue != null)
                {
                    m_SlotId.Value = Convert.ToUInt32(deserializedValue, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_PayloadLength", out deserializedValue) && deserializedValue != null)
                {
                    m_PayloadLength.Value = Convert.ToUInt32(deserializedValue, provider);
                }
                if (m_DeserializedParametes.TryGetValue("m_BufferTransmissionMode", out deserializedValue) && deserializedValue != null)
                {
                    m_BufferTransmissionMode.Value = (EBufferTransmissionMode)deserializedValue;
                }
               
            }
            catch
            {
                // The new exception is created without the caught exception as its inner
                // exception, so the original cause is not carried along.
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
            // The base class restores its own links first, then the controller list is passed as
            // parents and the frame and LPDU lists as children.
            base.RebuildInterconnections(sendMessage);
            AddListToParents(m_CommunicationController);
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
            // Each Parameter takes an Id, a value type, a default value, a false flag and the
            // message callback. The Id also serves as the key in m_ParametersCollection.
            m_BufferDirection = new Parameter("BufferDirection", typeof(EBufferDirection), EBufferDirection.Transmit, false, m_SendMessage);
            m_ParametersCollection.Add(m_BufferDirection.Id, m_BufferDirection);

            m_FrameTriggeringType = new Parameter("FrameTriggeringType", typeof(EFrameTriggeringType), EFrameTriggeringType.CycleAndSlot, false, m_SendMessage);
            m_ParametersCollection.Add(m_FrameTriggeringType.Id, m_FrameTriggeringType);
            // BufferNumber is the only uint parameter whose default is null rather than 0u. It
            // stays null until it is set, and a null written by GetObjectData is skipped again on
            // reload.
            m_BufferNumber = new Parameter("BufferNumber", typeof(uint), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_BufferNumber.Id, m_BufferNumber);

            // Channel starts as an empty string; the deserialization constructor replaces it only
            // with a non-null stored value.
            m_Channel = new Parameter("Channel", typeof(string), "", false, m_SendMessage);
            m_ParametersCollection.Add(m_Channel.Id, m_Channel);

            m_BufferingType = new Parameter("BufferingType", typeof(EBufferingType), EBufferingType.Single, false, m_SendMessage);
            m_ParametersCollection.Add(m_BufferingType.Id, m_BufferingType);

            // Cycle filtering starts disabled, with count value and mask both 0u.
            m_CycleFilteringEnable = new Parameter("CycleFilteringEnable", typeof(bool), false, false, m_SendMessage);
            m_ParametersCollection.Add(m_CycleFilteringEnable.Id, m_CycleFilteringEnable);

            m_CycleCountValue = new Parameter("CycleCountValue", typeof(uint), 0u, false, m_SendMessage);
            m_ParametersCollection.Add(m_CycleCountValue.Id, m_CycleCountValue);

            m_CycleCountMask = new Parameter("CycleCountMask", typeof(uint), 0u, false, m_SendMessage);
            m_ParametersCollection.Add(m_CycleCountMask.Id, m_CycleCountMask);

            m_BufferInterruptEnable = new Parameter("BufferInterruptEnable", typeof(bool), false, false, m_SendMessage);
            m_ParametersCollection.Add(m_BufferInterruptEnable.Id, m_BufferInterruptEnable);

            // FrameContents defaults to NULLFrame, and the transmission mode below defaults to
            // Continuous.
            m_FrameContents = new Parameter("FrameContents", typeof(EFrameContentType), EFrameContentType.NULLFrame, false, m_SendMessage);
            m_ParametersCollection.Add(m_FrameContents.Id, m_FrameContents);
           
            m_SlotId = new Parameter("SlotId", typeof(uint), 0u, false, m_SendMessage);
            m_ParametersCollection.Add(m_SlotId.Id, m_SlotId);

            m_PayloadLength = new Parameter("PayloadLength", typeof(uint), 0u, false, m_SendMessage);
            m_ParametersCollection.Add(m_PayloadLength.Id, m_PayloadLength);

            m_BufferTransmissionMode = new Parameter("BufferTransmissionMode", typeof(EBufferTransmissionMode), EBufferTransmissionMode.Continuous, false, m_SendMessage);
            m_ParametersCollection.Add(m_BufferTransmissionMode.Id, m_BufferTransmissionMode);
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
            // The keys written here must match, character for character, those read by the
            // deserialization constructor; renaming either side makes the value unreadable.
            info.AddValue("m_CommunicationController", m_CommunicationController);
            info.AddValue("m_HILFrame", m_HILFrame);
            info.AddValue("m_HILLPDU", m_HILLPDU);

            // Only each parameter's Value is stored, not the Parameter object. On reload the
            // values are copied into the fresh parameters that CreateParameters builds.
            info.AddValue("m_BufferDirection", m_BufferDirection.Value);
            info.AddValue("m_FrameTriggeringType", m_FrameTriggeringType.Value);
            info.AddValue("m_BufferNumber", m_BufferNumber.Value);
            info.AddValue("m_Channel", m_Channel.Value);
            info.AddValue("m_BufferingType", m_BufferingType.Value);           
            info.AddValue("m_CycleFilteringEnable", m_CycleFilteringEnable.Value);
            info.AddValue("m_CycleCountValue", m_CycleCountValue.Value);
            info.AddValue("m_CycleCountMask", m_CycleCountMask.Value);
            info.AddValue("m_BufferInterruptEnable", m_BufferInterruptEnable.Value);
            info.AddValue("m_FrameContents", m_FrameContents.Value);
            info.AddValue("m_SlotId", m_SlotId.Value);           
            info.AddValue("m_PayloadLength", m_PayloadLength.Value);
            info.AddValue("m_BufferTransmissionMode", m_BufferTransmissionMode.Value);
            
            // The base class adds its own entries after this element's values.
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
            // Frames and LPDUs are the only child types. The list field itself is returned, not a
            // copy, so changes a caller makes to it change this element's links directly.
            switch (childType)
            {
                case EElementType.HILFrame:
                    ret = m_HILFrame;
                    break;
                case EElementType.HILLPDU:
                    ret = m_HILLPDU;
                    break;               
                default:
                    // Any other type, including CommunicationController, which is a parent type
                    // here, throws instead of returning an empty list.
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
            IList<IElement> ret;
            switch (parentType)
            {
                // The controller list field itself is returned; callers see later registrations
                // through the same reference.
                case EElementType.CommunicationController:
                    ret = m_CommunicationController;
                    break;
                
                default:
                    // The only valid parent type is a controller. Any other type throws.
                    throw new IncorrectElementTypeException(parentType);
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
            // The child is added to the list for its type and then passed to the base class; an
            // unsupported type throws before either step.
            switch (childElement.Type)
            {
                case EElementType.HILFrame:
                    // List.Add does not check for duplicates, so registering the same frame twice
                    // stores it twice.
                    m_HILFrame.Add(element);
                    break;
                case EElementType.HILLPDU:
                    m_HILLPDU.Add(element);
                    break;                
                default:
                    // Throwing here means base.RegisterChild is never reached for an unsupported
                    // type, so the base class records nothing for it.
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            base.RegisterChild(childElement);
        }
        #endregion

        #region UnregisterChild

        /// <summary>
        /// Unregisters the element as a child element of this element
        /// </summary>
        /// <param name="childElement">Child element to be unregistered</param>
        public override void UnregisterChild(IElementSuperUser childElement)
        {
            IElement element = childElement as IElement;
            // Removal mirrors RegisterChild: the same two types are accepted and any other type
            // throws before the base class is called.
            switch (childElement.Type)
            {
                case EElementType.HILFrame:
                    // List.Remove deletes only the first matching entry. If the element is absent
                    // it returns false without error, and base.UnregisterChild still runs.
                    m_HILFrame.Remove(element);
                    break;
                case EElementType.HILLPDU:
                    m_HILLPDU.Remove(element);
                    break;
                
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }
            base.UnregisterChild(childElement);
        }
        #endregion

        #region RegisterParent

        /// <summary>
        /// Registers the element as a parent element of this element
        /// </summary>
        /// <param name="parentElement">Parent element to be registered</param>
        public override void RegisterParent(IElementSuperUser parentElement)
        {
            // Only controller parents are tracked. Other parent types throw before the base class sees
            // them.
            IElement element = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.CommunicationController:
                    // As with children, no duplicate check is made, so a controller registered
                    // twice appears twice in the list.
                    m_CommunicationController.Add(element);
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
            // Unregistering a controller parent that was never registered still calls the base method.
            IElement element = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.CommunicationController:
                    // Only the first matching controller entry is removed; a duplicate
                    // registration leaves one copy behind.
                    m_CommunicationController.Remove(element);
                    break;                
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.UnregisterParent(parentElement);
        }
        #endregion
    }
}
