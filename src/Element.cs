/*
 * Abstract base for elements in a typed parent/child graph. It holds the Id, the Type, a
 * dictionary of named parameters starting with ShortName and FibexId, and Id-keyed dictionaries of
 * linked parents and children. Links are made from the parent side: RegisterChild records the
 * child and calls RegisterParent on it, which records the parent without calling back.
 * Deserialization first copies every saved entry into m_DeserializedParametes so that subclass
 * constructors can read their own keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using MessageManagerInterface = torneTec.FlexRayMM.MessageManager.Interfaces.SendMessage;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
	[Serializable]
	internal abstract class Element : IElement, IElementSuperUser, ISerializable
	{
		protected string m_Id;
		protected IParameter m_ShortName;
		protected IParameter m_FibexId;
		protected EElementType m_Type;
		protected IDictionary<string, IParameter> m_ParametersCollection;
		protected IDictionary<string, IElementSuperUser> m_ParentsCollection;
		protected IDictionary<string, IElementSuperUser> m_ChildrenCollection;
		/// <summary>
		/// Filled only by the deserialization constructor and null otherwise, so the Deserialize
		/// helpers work only while deserializing.
		/// </summary>
		protected IDictionary<string, object> m_DeserializedParametes;
		protected MessageManagerInterface m_SendMessage;

		public abstract IList<IElement> GetChildren(EElementType childType);

		public abstract IList<IElement> GetParents(EElementType parentType);

		/// <summary>
		/// m_SendMessage is set before CreateParameters so that the parameters are created with the
		/// sink.
		/// </summary>
		protected Element(string id, MessageManagerInterface sendMessage)
		{
			m_SendMessage = sendMessage;
			m_Id = id;
			m_ParentsCollection = new Dictionary<string, IElementSuperUser>();
			m_ChildrenCollection = new Dictionary<string, IElementSuperUser>();
			CreateParameters();
		}

		protected Element(SerializationInfo info, StreamingContext context)
		{
			try
			{
				m_ParentsCollection = new Dictionary<string, IElementSuperUser>();
				m_ChildrenCollection = new Dictionary<string, IElementSuperUser>();

				m_DeserializedParametes = new Dictionary<string, object>();
				foreach (SerializationEntry entry in info)
				{
					m_DeserializedParametes.Add(entry.Name, entry.Value);
				}
				CreateParameters();

				// deserialize m_Id
				object value;
				IFormatProvider provider = CultureInfo.GetCultureInfo("en-US");
				if (m_DeserializedParametes.TryGetValue("m_Id", out value) && (value != null))
				{
					m_Id = Convert.ToString(value, provider);
				}

				// deserialize m_FibexId
				if (m_DeserializedParametes.TryGetValue("m_FibexId", out value) && (value != null))
				{
					m_FibexId.Value = Convert.ToString(value, provider);
				}

				// deserialize m_ShortName
				if (m_DeserializedParametes.TryGetValue("m_ShortName", out value) && (value != null))
				{
					m_ShortName.Value = Convert.ToString(value, provider);
				}

				// deserialize m_ShortNameRW
				if (m_DeserializedParametes.TryGetValue("m_ShortNameRW", out value) && (value != null))
				{
					m_ShortName.Configurable = Convert.ToBoolean(value, provider);
				}

				// deserialize m_Type
				if (m_DeserializedParametes.TryGetValue("m_Type", out value) && (value != null))
				{
					// Unboxing needs the saved object to be an EElementType, as GetObjectData
					// writes it; any other type throws and becomes a SerializationException.
					m_Type = (EElementType)value;
				}
			}

			catch
			{
				throw new SerializationException();
			}
		}

		/// <summary>
		/// The parameter takes the current m_SendMessage, which is unset during deserialization
		/// until RebuildInterconnections. Add throws if the Id is already taken.
		/// </summary>
		protected void CreateParameter(out IParameter parameter, string parameterName, Type type, object value, bool configurable)
		{
			parameter = new Parameter(parameterName, type, value, configurable, m_SendMessage);
			m_ParametersCollection.Add(parameter.Id, parameter);
		}

		/// <summary>
		/// Reads the value under the given key and the configurable flag under the same key with RW
		/// appended, e.g. m_Active and m_ActiveRW, the naming used for m_ShortNameRW. Missing or
		/// null entries leave the parameter unchanged.
		/// </summary>
		protected void DeserializeBooleanWithAccessInfo(ref IParameter parameter, string serializedParameterName)
		{
			object value;
			IFormatProvider provider = CultureInfo.GetCultureInfo("en-US");

			System.Text.StringBuilder serializedParameter = new System.Text.StringBuilder();

			// deserialize parameter value
			serializedParameter.Append(serializedParameterName);
			if (m_DeserializedParametes.TryGetValue(serializedParameter.ToString(), out value) && (value != null))
			{
				parameter.Value = Convert.ToBoolean(value, provider);
			}

			// deserialize parameter configurable flag
			serializedParameter.Append("RW");
			if (m_DeserializedParametes.TryGetValue(serializedParameter.ToString(), out value) && (value != null))
			{
				parameter.Configurable = Convert.ToBoolean(value, provider);
			}
		}

		protected void DeserializeBoolean(ref IParameter parameter, string serializedParameterName)
		{
			object value;
			IFormatProvider provider = CultureInfo.GetCultureInfo("en-US");

			// deserialize parameter value
			if (m_DeserializedParametes.TryGetValue(serializedParameterName, out value) && (value != null))
			{
				parameter.Value = Convert.ToBoolean(value, provider);
			}
		}

		/// <summary>
		/// Creates a fresh dictionary, so it must run before any subclass adds parameters; calling
		/// it again discards them.
		/// </summary>
		protected void CreateParameters()
		{
			m_ParametersCollection = new Dictionary<string, IParameter>();

			m_ShortName = new Parameter("ShortName", typeof(string), "", true, m_SendMessage);
			m_ParametersCollection.Add(m_ShortName.Id, m_ShortName);

			m_FibexId = new Parameter("FibexId", typeof(string), "", true, m_SendMessage);
			m_ParametersCollection.Add(m_FibexId.Id, m_FibexId);
		}

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only ShortName's configurable flag is saved, so FibexId always comes back
			// configurable.
			info.AddValue("m_Id", m_Id);
			info.AddValue("m_ShortName", m_ShortName.Value);
			info.AddValue("m_ShortNameRW", m_ShortName.Configurable);
			info.AddValue("m_Type", m_Type);
			info.AddValue("m_FibexId", m_FibexId.Value);
		}

		public virtual void RebuildInterconnections(MessageManagerInterface sendMessage)
		{
			m_SendMessage = sendMessage;
			// Each value is cast to the concrete Parameter to reach UpdateSendMessage; every
			// parameter created in these files is a Parameter.
			foreach (Parameter parameter in m_ParametersCollection.Values)
			{
				parameter.UpdateSendMessage(m_SendMessage);
			}
		}

		/// <summary>
		/// Dictionary Add throws on a duplicate Id, so the list must hold distinct Ids that the
		/// dictionary does not already contain.
		/// </summary>
		protected void AddListToParents(IList<IElement> parents)
		{
			foreach (IElement parent in parents)
			{
				m_ParentsCollection.Add(parent.Id, (IElementSuperUser)parent);
			}
		}

		protected void AddListToChildren(IList<IElement> children)
		{
			foreach (IElement child in children)
			{
				m_ChildrenCollection.Add(child.Id, (IElementSuperUser)child);
			}
		}

		#region IElement Members
		public IParameter GetParameter(string parameterName)
		{
			// The indexer throws KeyNotFoundException for an unknown name; the keys are the
			// parameters' Id values.
			return m_ParametersCollection[parameterName];
		}

		/// <summary>
		/// The live dictionary is returned, so callers share it with this element.
		/// </summary>
		public IDictionary<string, IParameter> GetParameters()
		{
			return m_ParametersCollection;
		}

		public EElementType Type
		{
			get
			{
				return m_Type;
			}
		}

		public string Id
		{
			get
			{
				return m_Id;
			}
		}

		public string ShortName
		{
			get
			{
				// A null value gives an empty string, never null.
				if (m_ShortName.Value == null)
				{
					return "";
				}
				else
				{
					return m_ShortName.Value.ToString();
				}
			}
		}
		#endregion

		#region IElementSuperUser Members
		public virtual void RegisterChild(IElementSuperUser childElement)
		{
			// The duplicate check runs before any change, and the reverse link is added last.
			if (m_ChildrenCollection.ContainsKey(childElement.Id))
			{
				throw new ElementsAlreadyConnectedException(Id, childElement.Id);
			}
			m_ChildrenCollection.Add(childElement.Id, childElement);
			childElement.RegisterParent(this);
		}

		public virtual void UnregisterChild(IElementSuperUser childElement)
		{
			if (!m_ChildrenCollection.ContainsKey(childElement.Id))
			{
				throw new ElementsNotConnectedException(Id, childElement.Id);
			}
			m_ChildrenCollection.Remove(childElement.Id);
			childElement.UnregisterParent(this);
		}

		/// <summary>
		/// Records the parent only and makes no reverse call, which keeps it and RegisterChild from
		/// recursing.
		/// </summary>
		public virtual void RegisterParent(IElementSuperUser parentElement)
		{
			if (m_ParentsCollection.ContainsKey(parentElement.Id))
			{
				throw new ElementsAlreadyConnectedException(parentElement.Id, Id);
			}
			m_ParentsCollection.Add(parentElement.Id, parentElement);
		}

		public virtual void UnregisterParent(IElementSuperUser parentElement)
		{
			if (!m_ParentsCollection.ContainsKey(parentElement.Id))
			{
				throw new ElementsNotConnectedException(Id, parentElement.Id);
			}
			m_ParentsCollection.Remove(parentElement.Id);
		}

		public IDictionary<string, IElementSuperUser> Parents
		{
			get
			{
				return m_ParentsCollection;
			}
		}

		public IDictionary<string, IElementSuperUser> Children
		{
			get
			{
				return m_ChildrenCollection;
			}
		}
		#endregion
	}

}
