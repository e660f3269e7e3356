/*
 * Models a sub-frame node in an element graph. The constructor sets the element type, makes empty
 * link lists for parent multiplexers and child signal instances, and then builds the named
 * parameters. Links are kept in local lists as well as in the base class. Each Register and
 * Unregister override updates the local list for its one allowed type and then calls the base
 * class. Any other type throws IncorrectElementTypeException before the base class is reached.
 * GetChildren and GetParents return the stored lists themselves, so callers see later link
 * changes.
 */
using System;
using System.Collections.Generic;
using torneTec.FlexRayMM.MessageManager.Interfaces;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
  internal class ECUSubFrame : Element
  {
    /// <summary>
    /// The name and description parameters are protected, so subclasses can reach them directly;
    /// the other parameters below are private.
    /// </summary>
    protected IParameter m_LongNameEn;
    protected IParameter m_LongNameDe;
    protected IParameter m_DescriptionEn;
    protected IParameter m_DescriptionDe;

    private IParameter m_SwitchCode;
    private IParameter m_BitPosition;
    private IParameter m_Endianess;
    private IParameter m_Length;
    private IParameter m_FrameTriggeringType;
    private IParameter m_DebounceTimeRange;
    private IParameter m_DebounceTimeRangeToleranceRelative;
    private IParameter m_DebounceTimeRangeToleranceAbsolute;
    private IParameter m_RepeatingTimeRange;
    private IParameter m_RepeatingTimeRangeToleranceRelative;
    private IParameter m_RepeatingTimeRangeToleranceAbsolute;
    private IParameter m_DebounceTimeRangeToleranceMinValue;
    private IParameter m_DebounceTimeRangeToleranceMaxValue;
    private IParameter m_RepeatingTimeRangeToleranceMinValue;
    private IParameter m_RepeatingTimeRangeToleranceMaxValue;
    private IParameter m_FrameTriggeringId;
    private IParameter m_SubPDUContentType;
    private IParameter m_SubPDUType;

    /// <summary>
    /// Holds the parent multiplexers and is filled only by RegisterParent. The initial capacity of
    /// 1 only sizes the first allocation and does not limit how many parents can be added.
    /// </summary>
    private IList<IElement> m_ECUFrameMultiplexer;
    /// <summary>
    /// Holds the child signal instances and is filled only by RegisterChild.
    /// </summary>
    private IList<IElement> m_ECUSignalInstance;

    public ECUSubFrame(string id, SendMessage sendMessage)
      :
      base(id, sendMessage)
    {
      // Register overrides, such as Root's, switch on the Type of the element passed to them, so
      // this value decides where a sub-frame can be linked.
      m_Type = EElementType.ECUSubFrame;

      m_ECUFrameMultiplexer = new List<IElement>(1);

      m_ECUSignalInstance = new List<IElement>();

      // Runs after the base constructor, which received sendMessage; each parameter is built with
      // m_SendMessage and added to m_ParametersCollection under its own Id.
      CreateParameters();
    }

    /// <summary>
    /// Every parameter is created non-configurable with a null value, except SubPDUType, which
    /// starts as ESubPDUType.Static. Parameter.Configured is true only for a non-null value, so
    /// SubPDUType is the only one reported as configured on a fresh sub-frame. Each entry is keyed
    /// by its Id string, so that string is how the collection finds it.
    /// </summary>
    protected void CreateParameters()
    {
      m_LongNameEn = new Parameter("LongNameEn", typeof(System.String), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_LongNameEn.Id, m_LongNameEn);
      m_LongNameDe = new Parameter("LongNameDe", typeof(System.String), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_LongNameDe.Id, m_LongNameDe);
      m_DescriptionEn = new Parameter("DescriptionEn", typeof(System.String), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_DescriptionEn.Id, m_DescriptionEn);
      m_DescriptionDe = new Parameter("DescriptionDe", typeof(System.String), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_DescriptionDe.Id, m_DescriptionDe);
      m_SwitchCode = new Parameter("SwitchCode", typeof(System.UInt32), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_SwitchCode.Id, m_SwitchCode);
      m_BitPosition = new Parameter("BitPosition", typeof(System.UInt32), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_BitPosition.Id, m_BitPosition);
      m_Endianess = new Parameter("Endianess", typeof(EEndianessType), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_Endianess.Id, m_Endianess);
      m_Length = new Parameter("Length", typeof(System.UInt32), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_Length.Id, m_Length);
      m_FrameTriggeringType = new Parameter("FrameTriggeringType", typeof(EFrameTriggeringType), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_FrameTriggeringType.Id, m_FrameTriggeringType);
      
      // The timing values are typed Double. Each range gets relative and absolute tolerance
      // entries here, and min and max tolerance entries at the end of this method.
      m_DebounceTimeRange = new Parameter("DebounceTimeRange", typeof(System.Double), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_DebounceTimeRange.Id, m_DebounceTimeRange);
      m_DebounceTimeRangeToleranceRelative = new Parameter("DebounceTimeRangeToleranceRelative", typeof(System.Double), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_DebounceTimeRangeToleranceRelative.Id, m_DebounceTimeRangeToleranceRelative);
      m_DebounceTimeRangeToleranceAbsolute = new Parameter("DebounceTimeRangeToleranceAbsolute", typeof(System.Double), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_DebounceTimeRangeToleranceAbsolute.Id, m_DebounceTimeRangeToleranceAbsolute);
      m_RepeatingTimeRange = new Parameter("RepeatingTimeRange", typeof(System.Double), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_RepeatingTimeRange.Id, m_RepeatingTimeRange);
      m_RepeatingTimeRangeToleranceRelative = new Parameter("RepeatingTimeRangeToleranceRelative", typeof(System.Double), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_RepeatingTimeRangeToleranceRelative.Id, m_RepeatingTimeRangeToleranceRelative);
      m_RepeatingTimeRangeToleranceAbsolute = new Parameter("RepeatingTimeRangeToleranceAbsolute", typeof(System.Double), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_RepeatingTimeRangeToleranceAbsolute.Id, m_RepeatingTimeRangeToleranceAbsolute);

      m_FrameTriggeringId = new Parameter("FrameTriggeringId", typeof(System.String), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_FrameTriggeringId.Id, m_FrameTriggeringId);

      m_SubPDUContentType = new Parameter("SubPDUContentType", typeof(EFrameContentType), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_SubPDUContentType.Id, m_SubPDUContentType);
      m_SubPDUType = new Parameter("SubPDUType", typeof(ESubPDUType), ESubPDUType.Static, false, m_SendMessage);
      m_ParametersCollection.Add(m_SubPDUType.Id, m_SubPDUType);

      m_DebounceTimeRangeToleranceMinValue = new Parameter("DebounceTimeRangeToleranceMinValue", typeof(System.Double), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_DebounceTimeRangeToleranceMinValue.Id, m_DebounceTimeRangeToleranceMinValue);
      m_DebounceTimeRangeToleranceMaxValue = new Parameter("DebounceTimeRangeToleranceMaxValue", typeof(System.Double), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_DebounceTimeRangeToleranceMaxValue.Id, m_DebounceTimeRangeToleranceMaxValue);
      m_RepeatingTimeRangeToleranceMinValue = new Parameter("RepeatingTimeRangeToleranceMinValue", typeof(System.Double), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_RepeatingTimeRangeToleranceMinValue.Id, m_RepeatingTimeRangeToleranceMinValue);
      m_RepeatingTimeRangeToleranceMaxValue = new Parameter("RepeatingTimeRangeToleranceMaxValue", typeof(System.Double), null, false, m_SendMessage);
      m_ParametersCollection.Add(m_RepeatingTimeRangeToleranceMaxValue.Id, m_RepeatingTimeRangeToleranceMaxValue);
    }

    #region IElement Members

    /// <summary>
    /// Only ECUSignalInstance is a valid child type; any other type throws instead of returning an
    /// empty list. The returned list is the field itself, not a copy, so adding to it skips
    /// RegisterChild and the base class.
    /// </summary>
    public override IList<IElement> GetChildren(EElementType childType)
    {
      IList<IElement> list;

      switch (childType)
      {
        case EElementType.ECUSignalInstance:
          {
            list = m_ECUSignalInstance;
            break;
          }
        default:
          {
            throw new IncorrectElementTypeException(childType);
          }
      }
      return list;
    }

    /// <summary>
    /// Only ECUFrameMultiplexer parents are tracked and any other type throws. As with GetChildren,
    /// the field itself is returned.
    /// </summary>
    public override IList<IElement> GetParents(EElementType parentType)
    {
      IList<IElement> list;

      switch (parentType)
      {
        case EElementType.ECUFrameMultiplexer:
          {
            list = m_ECUFrameMultiplexer;
            break;
          }
        default:
          {
            throw new IncorrectElementTypeException(parentType);
          }
      }
      return list;
    }

    /// <summary>
    /// Adds the child to the local list before calling the base, so an unsupported type throws with
    /// neither the list nor the base changed. List.Add does not check for duplicates, so
    /// registering the same signal instance twice stores it twice.
    /// </summary>
    public override void RegisterChild(IElementSuperUser childElement)
    {
      IElement element = childElement as IElement;

      switch (childElement.Type)
      {
        case EElementType.ECUSignalInstance:
          {
            m_ECUSignalInstance.Add(element);
            break;
          }
        default:
          {
            throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
          }
      }
      base.RegisterChild(childElement);
    }

    /// <summary>
    /// List.Remove deletes only the first match and returns false without throwing when the element
    /// is absent; the base call still runs in that case. A wrong type throws before anything
    /// changes.
    /// </summary>
    public override void UnregisterChild(IElementSuperUser childElement)
    {
      IElement element = childElement as IElement;

      switch (childElement.Type)
      {
        case EElementType.ECUSignalInstance:
          {
            m_ECUSignalInstance.Remove(element);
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
    /// Works like RegisterChild for the parent side: an ECUFrameMultiplexer is appended, duplicates
    /// included, and the base is called afterwards; any other type throws first.
    /// </summary>
    public override void RegisterParent(IElementSuperUser parentElement)
    {
      IElement element = parentElement as IElement;

      switch (parentElement.Type)
      {
        case EElementType.ECUFrameMultiplexer:
          {
            m_ECUFrameMultiplexer.Add(element);
            break;
          }
        default:
          {
            throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
          }
      }
      base.RegisterParent(parentElement);
    }

    /// <summary>
    /// Removes the first matching multiplexer, if there is one, and then calls the base even when
    /// nothing was removed.
    /// </summary>
    public override void UnregisterParent(IElementSuperUser parentElement)
    {
      IElement element = parentElement as IElement;

      switch (parentElement.Type)
      {
        case EElementType.ECUFrameMultiplexer:
          {
            m_ECUFrameMultiplexer.Remove(element);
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
