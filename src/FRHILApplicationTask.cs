/*
 * Keeps a task element whose settings are held as named parameter objects (offset, base cycle,
 * cycle repetition, WCET, an adjustment factor and C code text) and whose links to ECU parents are
 * kept in a list. A concrete subclass adds five more parameters and a list of HILCommunicationTask
 * children. Constructors build the parameter objects and add them to the inherited
 * m_ParametersCollection. GetObjectData writes the link lists and parameter values under "m_"
 * keys, and the deserialization constructors read them back. RebuildInterconnections re-attaches
 * the restored lists, and the Register/Unregister overrides keep the lists in step, accepting only
 * ECU parents.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Globalization;

using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
    /// <summary>
    /// Abstract base for task elements: it accepts ECU parents, has no child types of its own, and
    /// owns the six shared parameters.
    /// </summary>
    [Serializable]
    internal abstract class HILTask : Element
    {
        /// <summary>
        /// Each parameter object here is the same instance that CreateParameters adds to
        /// m_ParametersCollection under its Id, so changes through either path are seen by both.
        /// </summary>
        IParameter m_Offset;
        IParameter m_BaseCycle;
        IParameter m_CycleRepetition;
        IParameter m_WCET;
        IParameter m_WCETAdjustmentFactor;
        IParameter m_CCode;

        /// <summary>
        /// ECU parents, filled by RegisterParent and serialized under "m_ECU"; GetParents(ECU)
        /// hands out this list itself, not a copy.
        /// </summary>
        IList<IElement> m_ECU;

        public HILTask(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            m_ECU = new List<IElement>(1);
            CreateParameters();
        }

        // Deserialization constructor.
        public HILTask(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The list comes straight from SerializationInfo, so after deserialization it is
            // whatever list type was stored, not necessarily the List created by the other
            // constructor.
            m_ECU = (IList<IElement>)info.GetValue("m_ECU", typeof(IList<IElement>));
            CreateParameters();

            object obj;
            // Set parameter values.
            IFormatProvider provider = CultureInfo.GetCultureInfo("en-US");
            // Parameters start at their CreateParameters defaults and are overwritten only when a
            // key exists with a non-null value. For example, a task saved with Offset 250 and
            // OffsetRW false comes back as 250u and not configurable, while a missing
            // "m_CycleRepetition" keeps the default 1.
            if (m_DeserializedParametes.TryGetValue("m_Offset", out obj) && obj != null)
            {
                // The fixed en-US provider makes string values parse the same way on every
                // machine's culture. A negative or too-large stored value throws
                // OverflowException, and an unparseable string throws FormatException.
                m_Offset.Value = Convert.ToUInt32(obj, provider);
            }
            if (m_DeserializedParametes.TryGetValue("m_OffsetRW", out obj) && obj != null)
            {
                m_Offset.Configurable = Convert.ToBoolean(obj, provider);
            }

            if (m_DeserializedParametes.TryGetValue("m_BaseCycle", out obj) && obj != null)
            {
                m_BaseCycle.Value = Convert.ToInt32(obj, provider);
            }
            if (m_DeserializedParametes.TryGetValue("m_BaseCycleRW", out obj) && obj != null)
            {
                m_BaseCycle.Configurable = Convert.ToBoolean(obj, provider);
            }

            if (m_DeserializedParametes.TryGetValue("m_CycleRepetition", out obj) && obj != null)
            {
                m_CycleRepetition.Value = Convert.ToInt32(obj, provider);
            }
            if (m_DeserializedParametes.TryGetValue("m_CycleRepetitionRW", out obj) && obj != null)
            {
                m_CycleRepetition.Configurable = Convert.ToBoolean(obj, provider);
            }

            if (m_DeserializedParametes.TryGetValue("m_WCET", out obj) && obj != null)
            {
                m_WCET.Value = Convert.ToUInt32(obj, provider);
            }
            if (m_DeserializedParametes.TryGetValue("m_WCETRW", out obj) && obj != null)
            {
                m_WCET.Configurable = Convert.ToBoolean(obj, provider);
            }

            // Only Offset, BaseCycle, CycleRepetition and WCET have an "RW" key, so
            // WCETAdjustmentFactor and CCode always come back with the Configurable setting
            // CreateParameters gives them.
            if (m_DeserializedParametes.TryGetValue("m_WCETAdjustmentFactor", out obj) && obj != null)
            {
                m_WCETAdjustmentFactor.Value = Convert.ToDouble(obj, provider);
            }
            if (m_DeserializedParametes.TryGetValue("m_CCode", out obj) && obj != null)
            {
                m_CCode.Value = Convert.ToString(obj, provider);
            }
        }

        public override void RebuildInterconnections(SendMessage sendMessage)
        {
            // Any exception from the base rebuild or from re-attaching the ECU list is caught and
            // rethrown as a bare SerializationException, so callers see only that type.
            try
            {
                base.RebuildInterconnections(sendMessage);
                AddListToParents(m_ECU);
            }
            catch
            {
                throw new SerializationException();
            }
        }

        /// <summary>
        /// Not virtual: both HILTask constructors call this version even for subclasses, so these
        /// six parameters are always added before any subclass parameters.
        /// </summary>
        protected void CreateParameters()
        {
            // Adding Offset Property.
            m_Offset = new Parameter("Offset", typeof(UInt32), 0u, true, m_SendMessage);
            m_ParametersCollection.Add(m_Offset.Id, m_Offset);
            // Adding BaseCycle Property.
            m_BaseCycle = new Parameter("BaseCycle", typeof(int), 0, true, m_SendMessage);
            m_ParametersCollection.Add(m_BaseCycle.Id, m_BaseCycle);
            // Adding CycleRepetition Property.
            m_CycleRepetition = new Parameter("CycleRepetition", typeof(int), 1, true, m_SendMessage);
            m_ParametersCollection.Add(m_CycleRepetition.Id, m_CycleRepetition);
            // Adding WCET Property.
            m_WCET = new Parameter("WCET", typeof(UInt32), 0u, false, m_SendMessage);
            m_ParametersCollection.Add(m_WCET.Id, m_WCET);
            // Adding WCETAdjustmentFactor Property.
            m_WCETAdjustmentFactor = new Parameter("WCETAdjustmentFactor", typeof(Double), 1.0, true, m_SendMessage);
            m_ParametersCollection.Add(m_WCETAdjustmentFactor.Id, m_WCETAdjustmentFactor);
            // Adding CCode Property.
            m_CCode = new Parameter("CCode", typeof(string), null, false, m_SendMessage);
            m_ParametersCollection.Add(m_CCode.Id, m_CCode);
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Every key written here must match the names the deserialization constructor looks
            // up. The subclass and base data go into the same SerializationInfo through the base
            // call at the end.
            info.AddValue("m_ECU", m_ECU);
            // Add parameter values.
            info.AddValue("m_Offset", m_Offset.Value);
            info.AddValue("m_OffsetRW", m_Offset.Configurable);
            info.AddValue("m_BaseCycle", m_BaseCycle.Value);
            info.AddValue("m_BaseCycleRW", m_BaseCycle.Configurable);
            info.AddValue("m_CycleRepetition", m_CycleRepetition.Value);
            info.AddValue("m_CycleRepetitionRW", m_CycleRepetition.Configurable);
            info.AddValue("m_WCET", m_WCET.Value);
            info.AddValue("m_WCETRW", m_WCET.Configurable);
            info.AddValue("m_WCETAdjustmentFactor", m_WCETAdjustmentFactor.Value);
            info.AddValue("m_CCode", m_CCode.Value);

            base.GetObjectData(info, context);
        }

        public override IList<IElement> GetChildren(EElementType childType)
        {
            // A plain HILTask accepts no child type, so every request throws. HILApplicationTask
            // overrides this for its HILCommunicationTask children.
            throw new IncorrectElementTypeException(childType);
        }

        public override IList<IElement> GetParents(EElementType parentType)
        {
            // Any type other than ECU yields null here rather than an exception. The subclass
            // turns that null into IncorrectElementTypeException.
            IList<IElement> parentList = null;
            switch (parentType)
            {
                case EElementType.ECU:
                    parentList = m_ECU;
                    break;
            }
            return parentList;
        }

        public override void RegisterChild(IElementSuperUser childElement)
        {
            base.RegisterChild(childElement);
        }

        public override void UnregisterChild(IElementSuperUser childElement)
        {
            base.UnregisterChild(childElement);
        }

        public override void RegisterParent(IElementSuperUser parentElement)
        {
            // If parentElement is not an IElement, the as-cast gives null and null is what gets
            // stored in m_ECU.
            IElement parent = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.ECU:
                    m_ECU.Add(parent);
                    break;
            }
            base.RegisterParent(parentElement);
        }

        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            IElement parent = parentElement as IElement;
            switch (parentElement.Type)
            {
                case EElementType.ECU:
                    // List removal drops only the first matching entry and does nothing if the
                    // parent was never registered.
                    m_ECU.Remove(parent);
                    break;
            }
            base.UnregisterParent(parentElement);
        }
    }

    /// <summary>
    /// Concrete task that keeps HILCommunicationTask children in addition to the ECU parents and
    /// shared parameters from HILTask.
    /// </summary>
    [Serializable]
    internal class HILApplicationTask : HILTask
    {
        /// <summary>
        /// Children registered through RegisterChild, serialized under "m_HILCommunicationTask" and
        /// returned live by GetChildren.
        /// </summary>
        IList<IElement> m_HILCommunicationTask;
        IParameter m_OffsetsVector;
        IParameter m_FunctionWCET;
        IParameter m_DataCaptureId;
        IParameter m_RTTTrigger;
        IParameter m_StatusBlockController;

        public HILApplicationTask(string id, SendMessage sendMessage)
            : base(id, sendMessage)
        {
            m_Type = EElementType.HILApplicationTask;
            m_HILCommunicationTask = new List<IElement>();
            // By this point the base constructor has already added the six HILTask parameters, and
            // this call adds the five subclass ones to the same collection.
            CreateParameters();
        }

        // Deserialization constructor.
        public HILApplicationTask(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_HILCommunicationTask = (IList<IElement>)info.GetValue("m_HILCommunicationTask", typeof(IList<IElement>));
            CreateParameters();

            object obj;
            // Set parameter values.
            IFormatProvider provider = CultureInfo.GetCultureInfo("en-US");
            if (m_DeserializedParametes.TryGetValue("m_OffsetsVector", out obj) && obj != null)
            {
                // This is a direct cast rather than a Convert call, so a stored value that is not
                // an IList<uint> throws InvalidCastException.
                m_OffsetsVector.Value = (IList<uint>)obj;
            }

            if (m_DeserializedParametes.TryGetValue("m_FunctionWCET", out obj) && obj != null)
            {
                m_FunctionWCET.Value = Convert.ToUInt32(obj, provider);
            }

            if (m_DeserializedParametes.TryGetValue("m_DataCaptureId", out obj) && obj != null)
            {
                m_DataCaptureId.Value = Convert.ToInt32(obj, provider);
            }

            if (m_DeserializedParametes.TryGetValue("m_RTTTrigger", out obj) && obj != null)
            {
                m_RTTTrigger.Value = Convert.ToBoolean(obj, provider);
            }

            if (m_DeserializedParametes.TryGetValue("m_StatusBlockController", out obj) && obj != null)
            {
                m_StatusBlockController.Value = Convert.ToString(obj, provider);
            }
        }

        public override void RebuildInterconnections(SendMessage sendMessage)
        {
            base.RebuildInterconnections(sendMessage);
            // This runs after the base rebuild and outside its try/catch, so exceptions from
            // re-attaching children propagate unchanged.
            AddListToChildren(m_HILCommunicationTask);
        }

        /// <summary>
        /// This hides HILTask.CreateParameters instead of overriding it, which is why the base
        /// constructor still builds its own parameters first.
        /// </summary>
        protected new void CreateParameters()
        {
            m_OffsetsVector = new Parameter("OffsetsVector", typeof(IList<uint>), 0, true, m_SendMessage);
            // The declared default of 0 is replaced at once, so a new task starts with an empty
            // offsets vector.
            m_OffsetsVector.Value = new List<uint>();
            m_ParametersCollection.Add(m_OffsetsVector.Id, m_OffsetsVector);

            m_FunctionWCET = new Parameter("FunctionWCET", typeof(UInt32), 0u, true, m_SendMessage);
            m_ParametersCollection.Add(m_FunctionWCET.Id, m_FunctionWCET);
            // These three start as null and stay null after deserialization unless a non-null
            // value was saved.
            m_DataCaptureId = new Parameter("DataCaptureId", typeof(int), null, true, m_SendMessage);
            m_ParametersCollection.Add(m_DataCaptureId.Id, m_DataCaptureId);
            m_RTTTrigger = new Parameter("RTTTrigger", typeof(Boolean), null, true, m_SendMessage);
            m_ParametersCollection.Add(m_RTTTrigger.Id, m_RTTTrigger);
            m_StatusBlockController = new Parameter("StatusBlockController", typeof(string), null, true, m_SendMessage);
            m_ParametersCollection.Add(m_StatusBlockController.Id, m_StatusBlockController);
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_HILCommunicationTask", m_HILCommunicationTask);
            // No Configurable flags are written for the five subclass parameters, so after a round
            // trip they take the setting CreateParameters gives them.
            info.AddValue("m_OffsetsVector", m_OffsetsVector.Value);

            info.AddValue("m_FunctionWCET", m_FunctionWCET.Value);
            info.AddValue("m_DataCaptureId", m_DataCaptureId.Value);
            info.AddValue("m_RTTTrigger", m_RTTTrigger.Value);
            info.AddValue("m_StatusBlockController", m_StatusBlockController.Value);

            base.GetObjectData(info, context);
        }

        public override IList<IElement> GetChildren(EElementType childType)
        {
            IList<IElement> childList;
            switch (childType)
            {
                case EElementType.HILCommunicationTask:
                    childList = m_HILCommunicationTask;
                    break;
                default:
                    throw new IncorrectElementTypeException(childType);
            }
            return childList;
        }

        public override IList<IElement> GetParents(EElementType parentType)
        {
            IList<IElement> parentList = base.GetParents(parentType);

            // The base returns null for every type except ECU, so only ECU requests succeed here.
            if (parentList == null)
            {
                throw new IncorrectElementTypeException(parentType);
            }

            return parentList;
        }

        public override void RegisterChild(IElementSuperUser childElement)
        {
            IElement child = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.HILCommunicationTask:
                    // No duplicate check is made, so registering the same child twice stores it
                    // twice.
                    m_HILCommunicationTask.Add(child);
                    break;
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }

            base.RegisterChild(childElement);
        }

        public override void UnregisterChild(IElementSuperUser childElement)
        {
            IElement child = childElement as IElement;
            switch (childElement.Type)
            {
                case EElementType.HILCommunicationTask:
                    m_HILCommunicationTask.Remove(child);
                    break;
                default:
                    throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
            }

            base.UnregisterChild(childElement);
        }

        public override void RegisterParent(IElementSuperUser parentElement)
        {
            // The type is checked before the base call, because HILTask.RegisterParent is what
            // adds the ECU to m_ECU. A rejected parent therefore leaves the list untouched.
            switch (parentElement.Type)
            {
                case EElementType.ECU:
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.RegisterParent(parentElement);
        }

        public override void UnregisterParent(IElementSuperUser parentElement)
        {
            switch (parentElement.Type)
            {
                case EElementType.ECU:
                    break;
                default:
                    throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
            }
            base.UnregisterParent(parentElement);
        }
    }
}
