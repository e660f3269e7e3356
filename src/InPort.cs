using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Runtime.Serialization;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces; 

namespace torneTec.FlexRayMM.FlexRayDataModel
{
	/// <summary>
	/// Receive port linking ECUs, communication controllers and channels as parents to frames,
	/// LPDUs and signal instances as children.
	/// </summary>
	[Serializable]
	internal class InPort : Element
	{

		#region Fields

		/// <summary>
		/// Instance of the list of the ECU which includes the InPort.
		/// </summary>
		protected IList<IElement> m_ECU;
		/// <summary>
		/// Instance of the list of the ECU's communication controller.
		/// </summary>
		protected IList<IElement> m_CommunicationController;
		/// <summary>
		/// Instance of the list of ECU frames in the InPort.
		/// </summary>
		protected IList<IElement> m_ECUFrame;
		/// <summary>
		/// Instance of the list of ECU LPDUs.
		/// </summary>
		protected IList<IElement> m_ECULPDU;
		/// <summary>
		/// Instance of the list of the ECU signal instance in the InPort.
		/// </summary>
		protected IList<IElement> m_ECUSignalInstance;

		/// <summary>
		/// Instance of the list of the channel.
		/// </summary>
		private IList<IElement> m_Channel;

		#endregion

		#region Methods

		#region Constructors

		public InPort(string id, SendMessage sendMessage)
			: base(id, sendMessage)
		{
			m_Type = EElementType.InPort;

			// An ECU list and a controller list are sized for one entry, though nothing here stops
			// more than one from being added.
			m_ECU = new List<IElement>(1);
			m_CommunicationController = new List<IElement>(1);
			m_ECUFrame = new List<IElement>();
			m_ECULPDU = new List<IElement>();
			m_ECUSignalInstance = new List<IElement>();
			m_Channel = new List<IElement>();
			CreateParameters();
		}

		public InPort(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			try
			{
				// The ECU, controller and channel links are stored; the frame, LPDU and signal
				// instance lists are not saved and start empty after loading. Older saved data
				// may have no channel list.
				m_ECU = (IList<IElement>)info.GetValue("m_ECU", typeof(IList<IElement>));
				m_CommunicationController = (IList<IElement>)info.GetValue("m_CommunicationController",
																			typeof(IList<IElement>));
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

		public override void RebuildInterconnections(SendMessage sendMessage)
		{
			// After loading, this port is added back to its stored ECU, controller and channel
			// parents.
			base.RebuildInterconnections(sendMessage);
			AddListToParents(m_ECU);
			AddListToParents(m_CommunicationController);
			AddListToParents(m_Channel);
		}
		#endregion Constructors

		#region Interface ISerializable

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_ECU", m_ECU);
			info.AddValue("m_CommunicationController", m_CommunicationController);
			info.AddValue("m_Channel", m_Channel);

			base.GetObjectData(info, context);
		}

		#endregion

		#region Interface IElementSuperUser
		public override IList<IElement> GetChildren(EElementType childType)
		{			
			IList<IElement> childrenList;

			// Find the list of child elements of the specified child type.
			switch (childType)
			{
				case EElementType.ECUFrame:
					childrenList = m_ECUFrame;
					break;
				case EElementType.ECULPDU: 
					childrenList = m_ECULPDU;
					break;
				case EElementType.HILFrame:
					// These types are accepted as children but no list is kept for them, so
					// callers get null rather than an exception.
					childrenList = null;
					break;
				case EElementType.HILSignalInstance:
					childrenList = null;
					break;
				case EElementType.HILLPDU:
					childrenList = null;
					break;
				case EElementType.ECUSignalInstance:
					childrenList = m_ECUSignalInstance;
					break;
				default:
					// The child type is incorrect, throw an IncorrectElementTypeException.
					throw new IncorrectElementTypeException(childType);
			}
			
			// Return the children.
			return childrenList;
		}
		public override IList<IElement> GetParents(EElementType parentType)
		{
			IList<IElement> parentsList;

			// Find the list of parent elements of the specified parent type.
			switch (parentType)
			{
				case EElementType.CommunicationController:
					parentsList = m_CommunicationController;
					break;
				case EElementType.ECU:
					parentsList = m_ECU;
					break;
				case EElementType.HILCommunicationTask:
					parentsList = null;
					break;
				case EElementType.Channel:
					parentsList = m_Channel;
					break;
				default:
					// Unlike GetChildren, an unknown parent type returns null instead of throwing.
					parentsList = null;
					break;
			}
			
			// Return the parent.
			return parentsList;
		}

		/// <summary>
		/// The port's own list is updated before the base registration, and an unknown type throws
		/// before the base is called. HILFrame, HILSignalInstance and HILLPDU are passed
		/// to the base without being tracked here.
		/// </summary>
		public override void RegisterChild(IElementSuperUser childElement)
		{

			// Register the child element.
			IElement childElem = childElement as IElement;
			switch (childElement.Type)
			{
				case EElementType.ECUFrame:
					// Add does no duplicate check, so registering the same child twice stores it
					// twice.
					m_ECUFrame.Add(childElem);
					break;
				case EElementType.ECULPDU: 
					m_ECULPDU.Add(childElem);
					break;
				case EElementType.ECUSignalInstance:
					m_ECUSignalInstance.Add(childElem);
					break;
				case EElementType.HILFrame:
				case EElementType.HILSignalInstance:
				case EElementType.HILLPDU:
					break;
				default:
					// The exception carries the child's Id and type, so the error shows which
					// element was rejected.
					throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
			}
			base.RegisterChild(childElement);
		}
		/// <summary>
		/// Remove drops only the first matching entry and does nothing if the child is absent; the
		/// base is still called in that case.
		/// </summary>
		public override void UnregisterChild(IElementSuperUser childElement)
		{
			
			// Unregister the child element.
			IElement childElem = childElement as IElement;
			switch (childElement.Type)
			{
				case EElementType.ECUFrame:
					m_ECUFrame.Remove(childElem);
					break;
				case EElementType.ECULPDU: 
					m_ECULPDU.Remove(childElem);
					break;
				case EElementType.ECUSignalInstance:
					m_ECUSignalInstance.Remove(childElem);
					break;
				case EElementType.HILFrame:
				case EElementType.HILSignalInstance:
				case EElementType.HILLPDU:
					break;
				default:
					throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
			}
			base.UnregisterChild(childElement);
		}
		
		/// <summary>
		/// A communication task parent is accepted and passed to the base but not tracked in this port's
		/// lists.
		/// </summary>
		public override void RegisterParent(IElementSuperUser parentElement)
		{
			
			// Register the parent element.
			IElement parent = parentElement as IElement;
			switch (parentElement.Type)
			{
				case EElementType.CommunicationController:
					m_CommunicationController.Add(parent);
					break;
				case EElementType.ECU:
					m_ECU.Add(parent);
					break;
				case EElementType.Channel:
					m_Channel.Add(parent);
					break;
				case EElementType.HILCommunicationTask:
					break;
				default:
					throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
			}
			base.RegisterParent(parentElement);
		}
		/// <summary>
		/// This mirrors RegisterParent: the same types are accepted, and only the types that
		/// RegisterParent tracks are removed from the lists here.
		/// </summary>
		public override void UnregisterParent(IElementSuperUser parentElement)
		{
			
			// Unregister the parent element.
			IElement parent = parentElement as IElement;
			switch (parentElement.Type)
			{
				case EElementType.CommunicationController:
					m_CommunicationController.Remove(parent);
					break;
				case EElementType.ECU:
					m_ECU.Remove(parent);
					break;
				case EElementType.Channel:
					m_Channel.Remove(parent);
					break;
				case EElementType.HILCommunicationTask:
					break;
				default:
					throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
			}
			base.UnregisterParent(parentElement);
		}

		#endregion Interface IElementSuperUser

		#endregion Methods
	}
}
