/*
 * Keeps a channel element's links in one list per type: Cluster parents, and
 * CommunicationController, ECUFrame, InPort and OutPort children. It also adds five parameters to
 * the base ShortName and FibexId: two long names, two descriptions and a single-character channel
 * name. Register and unregister calls pick the list by the other element's Type and then defer to
 * Element, which keeps the Id-keyed dictionaries and links the reverse direction. After
 * deserialization the dictionaries are empty and the parameters have no message sink until
 * RebuildInterconnections runs.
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
	internal class Channel : Element
	{
		protected IParameter m_LongNameEn;
		protected IParameter m_LongNameDe;
		protected IParameter m_DescriptionEn;
		protected IParameter m_DescriptionDe;
		private IParameter m_FlexRayChannelName;
		/// <summary>
		/// These typed lists, not the base dictionaries, are what gets serialized;
		/// RebuildInterconnections rebuilds the dictionaries from them.
		/// </summary>
		private IList<IElement> m_Cluster;
		private IList<IElement> m_CommunicationController;
		private IList<IElement> m_ECUFrame;
		private IList<IElement> m_InPort;
		private IList<IElement> m_OutPort;

		/// <summary>
		/// The base constructor has already created the parameter dictionary, so CreateParameters
		/// here only adds to it; a capacity of 1 is an initial size, not a limit.
		/// </summary>
		public Channel(string id, MessageManagerInterface sendMessage)
			: base(id, sendMessage)
		{
			m_Type = EElementType.Channel;
			m_Cluster = new List<IElement>(1);
			m_CommunicationController = new List<IElement>(1);
			m_ECUFrame = new List<IElement>();
			m_InPort = new List<IElement>();
			m_OutPort = new List<IElement>();
			CreateParameters();
		}

		/// <summary>
		/// The base constructor has already copied every saved entry into m_DeserializedParametes.
		/// Here the lists are read first, then the parameters are created with null values and
		/// overwritten only where a non-null value was saved. Any exception becomes a new
		/// SerializationException with no inner exception.
		/// </summary>
		public Channel(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			try
			{
				//deserialize non configurable
				m_Cluster = (IList<IElement>)info.GetValue("m_Cluster", typeof(IList<IElement>));
				m_CommunicationController = (IList<IElement>)info.GetValue("m_CommunicationController", typeof(IList<IElement>));
				m_ECUFrame = (IList<IElement>)info.GetValue("m_ECUFrame", typeof(IList<IElement>));
				m_InPort = (IList<IElement>)info.GetValue("m_InPort", typeof(IList<IElement>));
				m_OutPort = (IList<IElement>)info.GetValue("m_OutPort", typeof(IList<IElement>));

				CreateParameters();

				// deserialize m_LongNameEn
				object value;
				// A fixed culture keeps the conversions independent of the machine's current
				// culture.
				IFormatProvider provider = CultureInfo.GetCultureInfo("en-US");
				if (m_DeserializedParametes.TryGetValue("m_LongNameEn", out value) && (value != null))
				{
					m_LongNameEn.Value = Convert.ToString(value, provider);
				}

				// deserialize m_LongNameDe
				if (m_DeserializedParametes.TryGetValue("m_LongNameDe", out value) && (value != null))
				{
					m_LongNameDe.Value = Convert.ToString(value, provider);
				}

				// deserialize m_DescriptionEn
				if (m_DeserializedParametes.TryGetValue("m_DescriptionEn", out value) && (value != null))
				{
					m_DescriptionEn.Value = Convert.ToString(value, provider);
				}

				// deserialize m_DescriptionDe
				if (m_DeserializedParametes.TryGetValue("m_DescriptionDe", out value) && (value != null))
				{
					m_DescriptionDe.Value = Convert.ToString(value, provider);
				}

				// deserialize m_FlexRayChannelName
				if (m_DeserializedParametes.TryGetValue("m_FlexRayChannelName", out value) && (value != null))
				{
					// Convert.ToChar throws when given a string that is not exactly one character,
					// and the catch turns that into a SerializationException.
					m_FlexRayChannelName.Value = Convert.ToChar(value, provider);
				}
			}
			catch
			{
				throw new SerializationException();
			}
		}

		/// <summary>
		/// The base call restores the message sink first. Then the Cluster parents and the
		/// controller, frame and port children are copied into the base dictionaries.
		/// </summary>
		public override void RebuildInterconnections(MessageManagerInterface sendMessage)
		{
			base.RebuildInterconnections(sendMessage);
			// Dictionary Add throws on a duplicate Id, so this works only while the dictionaries
			// are still empty, as they are right after deserialization.
			AddListToParents(m_Cluster);
			AddListToChildren(m_CommunicationController);
			AddListToChildren(m_ECUFrame);
			AddListToChildren(m_InPort);
			AddListToChildren(m_OutPort);
		}

		/// <summary>
		/// This hides Element.CreateParameters rather than overriding it, so both run: the base
		/// version creates the dictionary and this one adds to it. The parameters start null and
		/// non-configurable.
		/// </summary>
		protected void CreateParameters()
		{
			m_LongNameEn = new Parameter("LongNameEn", typeof(string), null, false, m_SendMessage);
			m_ParametersCollection.Add(m_LongNameEn.Id, m_LongNameEn);

			m_LongNameDe = new Parameter("LongNameDe", typeof(string), null, false, m_SendMessage);
			m_ParametersCollection.Add(m_LongNameDe.Id, m_LongNameDe);

			m_DescriptionEn = new Parameter("DescriptionEn", typeof(string), null, false, m_SendMessage);
			m_ParametersCollection.Add(m_DescriptionEn.Id, m_DescriptionEn);

			m_DescriptionDe = new Parameter("DescriptionDe", typeof(string), null, false, m_SendMessage);
			m_ParametersCollection.Add(m_DescriptionDe.Id, m_DescriptionDe);

			m_FlexRayChannelName = new Parameter("FlexRayChannelName", typeof(char), null, false, m_SendMessage);
			m_ParametersCollection.Add(m_FlexRayChannelName.Id, m_FlexRayChannelName);
		}

		/// <summary>
		/// The key names must match those read by the deserialization constructor. The Channel
		/// parameters' configurable flags are not saved, so they come back as false.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			//serialize non configurable
			info.AddValue("m_Cluster", m_Cluster);
			info.AddValue("m_CommunicationController", m_CommunicationController);
			info.AddValue("m_ECUFrame", m_ECUFrame);
			info.AddValue("m_InPort", m_InPort);
			info.AddValue("m_OutPort", m_OutPort);

			//serialize configurable
			info.AddValue("m_LongNameEn", m_LongNameEn.Value);
			info.AddValue("m_LongNameDe", m_LongNameDe.Value);
			info.AddValue("m_DescriptionEn", m_DescriptionEn.Value);
			info.AddValue("m_DescriptionDe", m_DescriptionDe.Value);
			info.AddValue("m_FlexRayChannelName", m_FlexRayChannelName.Value);
			base.GetObjectData(info, context);
		}

		#region IElement Members

		/// <summary>
		/// The stored list itself is returned, not a copy, so changes made through it bypass
		/// RegisterChild and the Children dictionary.
		/// </summary>
		public override IList<IElement> GetChildren(EElementType childType)
		{
			switch (childType)
			{
				case EElementType.CommunicationController:
					return m_CommunicationController;
				case EElementType.ECUFrame:
					return m_ECUFrame;
				case EElementType.InPort:
					return m_InPort;
				case EElementType.OutPort:
					return m_OutPort;
				default:
					throw new IncorrectElementTypeException(childType);
			}
		}

		public override IList<IElement> GetParents(EElementType parentType)
		{
			switch (parentType)
			{
				case EElementType.Cluster:
					return m_Cluster;
				default:
					throw new IncorrectElementTypeException(parentType);
			}
		}

		#endregion

		#region IElementSuperUser Methods
		/// <summary>
		/// An unsupported type throws before anything changes. Otherwise the typed list is updated
		/// first, then Element.RegisterChild records the child by Id and calls RegisterParent on
		/// the child, so both sides hold the link.
		/// </summary>
		public override void RegisterChild(IElementSuperUser childElement)
		{
			IElement childElementUser = childElement as IElement;
			switch (childElement.Type)
			{
				case EElementType.CommunicationController:
					m_CommunicationController.Add(childElementUser);
					break;
				case EElementType.ECUFrame:
					m_ECUFrame.Add(childElementUser);
					break;
				case EElementType.InPort:
					m_InPort.Add(childElementUser);
					break;
				case EElementType.OutPort:
					m_OutPort.Add(childElementUser);
					break;
				default:
					throw new IncorrectElementTypeException(
								  childElement.Id, childElement.Type);
			}
			base.RegisterChild(childElement);
		}

		/// <summary>
		/// List.Remove does nothing when the child is absent; the base call then checks the
		/// dictionary and calls UnregisterParent on the child.
		/// </summary>
		public override void UnregisterChild(IElementSuperUser childElement)
		{
			IElement childElementUser = childElement as IElement;
			switch (childElement.Type)
			{
				case EElementType.CommunicationController:
					m_CommunicationController.Remove(childElementUser);
					break;
				case EElementType.ECUFrame:
					m_ECUFrame.Remove(childElementUser);
					break;
				case EElementType.InPort:
					m_InPort.Remove(childElementUser);
					break;
				case EElementType.OutPort:
					m_OutPort.Remove(childElementUser);
					break;
				default:
					throw new IncorrectElementTypeException(
								  childElement.Id, childElement.Type);
			}
			base.UnregisterChild(childElement);
		}

		/// <summary>
		/// Element.RegisterChild on a parent reaches this; only Cluster parents are accepted.
		/// </summary>
		public override void RegisterParent(IElementSuperUser parentElement)
		{
			IElement parentElementUser = parentElement as IElement;
			switch (parentElement.Type)
			{
				case EElementType.Cluster:
					m_Cluster.Add(parentElementUser);
					break;
				default:
					throw new IncorrectElementTypeException(
								  parentElement.Id, parentElement.Type);
			}
			base.RegisterParent(parentElement);
		}

		public override void UnregisterParent(IElementSuperUser parentElement)
		{
			IElement parentElementUser = parentElement as IElement;
			switch (parentElement.Type)
			{
				case EElementType.Cluster:
					m_Cluster.Remove(parentElementUser);
					break;
				default:
					throw new IncorrectElementTypeException(
								  parentElement.Id, parentElement.Type);
			}
			base.UnregisterParent(parentElement);
		}
		#endregion

	}
}
