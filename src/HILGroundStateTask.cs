/*
 * Models a HIL ground-state task as five named parameters kept in the inherited parameter
 * collection: startup sync mode, maximum cycle counter value, shift flag, phase shift and a list
 * of entry code lines. Both constructors call CreateParameters first, so every parameter exists
 * with its default before any saved value is applied. Saving writes each parameter value under its
 * field name and then lets the base class add its own data. Loading reads those names back from
 * the base class's deserialized dictionary. The task accepts no child type, and parent lookups are
 * left to the base class.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Permissions;
using System.Runtime.Serialization;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces; 

namespace torneTec.FlexRayMM.FlexRayDataModel
{
	[Serializable]
	internal class HILGroundStateTask : HILTask
	{
		#region Fields

		private IParameter m_StartupSyncMode;
		private IParameter m_MaxCycleCounterValue;
		private IParameter m_IsShifted;
		private IParameter m_PhaseShift;
		private IParameter m_EntryCCode;

		#endregion

		#region Methods

		#region Constructors

		public HILGroundStateTask(string id, SendMessage sendMessage)
			: base(id, sendMessage)
		{
			m_Type = EElementType.HILGroundStateTask;
			CreateParameters();
		}

		public HILGroundStateTask(SerializationInfo info, StreamingContext context)	: base(info, context)
		{
			try
			{
				CreateParameters();
				object value;
				// A fixed culture makes a value stored as text convert the same way whatever the
				// machine's culture is.
				IFormatProvider provider = CultureInfo.GetCultureInfo("en-US"); 
				// A key that is missing or holds null keeps the default set by CreateParameters,
				// so data saved without this field still loads.
				if (m_DeserializedParametes.TryGetValue("m_StartupSyncMode", out value))
				{
					if (value != null)
					{
						m_StartupSyncMode.Value = (EStartupSyncMode)value;
					}
				}
				if (m_DeserializedParametes.TryGetValue("m_MaxCycleCounterValue", out value))
				{
					if (value != null)
					{
						// Convert throws for a value outside the uint range, for example -1 or
						// 4294967296, and the catch below turns that into a
						// SerializationException.
						m_MaxCycleCounterValue.Value = Convert.ToUInt32(value, provider);
					}
				}
				if (m_DeserializedParametes.TryGetValue("m_IsShifted", out value))
				{
					if (value != null)
					{
						m_IsShifted.Value = Convert.ToBoolean(value, provider);
					}
				}
				if (m_DeserializedParametes.TryGetValue("m_PhaseShift", out value))
				{
					if (value != null)
					{
						m_PhaseShift.Value = Convert.ToInt32(value, provider);
					}
				}
				if (m_DeserializedParametes.TryGetValue("m_EntryCCode", out value))
				{
					if (value != null)
					{
						// This is a cast, not a conversion, so the stored object must itself
						// implement IList<string> or the cast throws.
						m_EntryCCode.Value = (IList<string>)value;
					}
				}
			}
			catch
			{
				// Any failure in CreateParameters, a cast or a conversion is reported only as a
				// SerializationException.
				throw new SerializationException();
			}
		}

		protected void CreateParameters()
		{
			m_StartupSyncMode = new Parameter("StartupSyncMode", typeof(EStartupSyncMode), EStartupSyncMode.Manual,
																  true, m_SendMessage);
			m_ParametersCollection.Add(m_StartupSyncMode.Id, m_StartupSyncMode);

			m_MaxCycleCounterValue = new Parameter("MaxCycleCounterValue", typeof(uint), 0u,
																  true, m_SendMessage);
			m_ParametersCollection.Add(m_MaxCycleCounterValue.Id, m_MaxCycleCounterValue);

			m_IsShifted = new Parameter("IsShifted", typeof(bool), false,
																  true, m_SendMessage);
			m_ParametersCollection.Add(m_IsShifted.Id, m_IsShifted);

			m_PhaseShift = new Parameter("PhaseShift", typeof(int), 0, true, m_SendMessage);
			m_ParametersCollection.Add(m_PhaseShift.Id, m_PhaseShift);

			m_EntryCCode = new Parameter("EntryCCode", typeof(IList<string>), null, false, m_SendMessage);
			m_ParametersCollection.Add(m_EntryCCode.Id, m_EntryCCode);
			// Assigned after the parameter is registered, so the entry code list is an empty list
			// rather than its null default when nothing is loaded.
			m_EntryCCode.Value = new List<string>();
		}

		#endregion Constructors

		#region Interface ISerializable

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// These keys must match the names read in the deserializing constructor, because on
			// load a missing key just keeps the default.
			info.AddValue("m_StartupSyncMode", m_StartupSyncMode.Value);
			info.AddValue("m_MaxCycleCounterValue", m_MaxCycleCounterValue.Value);
			info.AddValue("m_IsShifted", m_IsShifted.Value);
			info.AddValue("m_PhaseShift", m_PhaseShift.Value);
			info.AddValue("m_EntryCCode", m_EntryCCode.Value);

			base.GetObjectData(info, context);
		}
		#endregion

		#region Interface IElementSuperUser
		public override IList<IElement> GetChildren(EElementType childType)
		{
			// No element type is a valid child, so every call throws, whatever type is asked for.
			throw new IncorrectElementTypeException(childType);
		}
		public override IList<IElement> GetParents(EElementType parentType)
		{
			// Get the parent from the base class, which is HILTask.
			IList<IElement> parentsList = base.GetParents(parentType);

			// If the parent type is not present in the list, throw an IncorrectElementTypeException.
			if (parentsList == null)
			{
				// A null list from the base means the type is not a parent of this task, and it
				// becomes an exception instead of being returned.
				throw new IncorrectElementTypeException(parentType);
			}

			// Return the parent.
			return parentsList;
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
			base.RegisterParent(parentElement);
		}
		public override void UnregisterParent(IElementSuperUser parentElement)
		{
			base.UnregisterParent(parentElement);
		}
		#endregion Interface IElementSuperUser
		#endregion Methods
	}
}
