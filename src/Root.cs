/*
 * Models the top node of the element graph. It holds clusters, ECU signals and HIL signals as
 * children and accepts no parent of any type. It carries name, file, version and slot margin
 * parameters and follows the ISerializable pattern. GetObjectData writes the three child lists and
 * each parameter's Value under fixed keys. The deserialization constructor reads the lists back,
 * rebuilds the parameters with their defaults and replaces each default that has a stored non-null
 * value. RebuildInterconnections calls the base with a new SendMessage and passes each of the
 * three lists to AddListToChildren.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Globalization;
using torneTec.FlexRayMM.MessageManager.Interfaces;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
  [Serializable]
  internal class Root : Element
  {
    /// <summary>
    /// The name and description parameters are protected, so subclasses can reach them; the rest
    /// are private.
    /// </summary>
    protected IParameter m_LongNameEn;
    protected IParameter m_LongNameDe;
    protected IParameter m_DescriptionEn;
    protected IParameter m_DescriptionDe;

    private IParameter m_RevisionLabel;
    private IParameter m_ECUNetworkFileName;
    private IParameter m_ECUNetworkFileFormat;
    private IParameter m_ECUNetworkFileVersion;
    private IParameter m_ECUNetworkFileTime;
    private IParameter m_DataManagerAssemblyVersion;
    private IParameter m_FlexRayConfigurationManagerAssemblyVersion;
    private IParameter m_TXSlotSafetyMarginFactor;
    private IParameter m_RXSlotSafetyMarginFactor;

    private IList<IElement> m_Cluster;
    private IList<IElement> m_ECUSignal;
    private IList<IElement> m_HILSignal;

    public Root(string id, SendMessage sendMessage)
      :
      base(id, sendMessage)
    {
      m_Type = EElementType.Root;

      // The initial capacity of 1 only sizes the first allocation; any number of clusters can
      // still be registered.
      m_Cluster = new List<IElement>(1);

      m_ECUSignal = new List<IElement>();
      m_HILSignal = new List<IElement>();

      CreateParameters();
    }

    /// <summary>
    /// The base constructor runs first; the parameter lookups below read m_DeserializedParametes, a
    /// field of the base class. Parameter objects are not restored as such: CreateParameters makes
    /// new ones, and the stored values are copied into them.
    /// </summary>
    public Root(SerializationInfo info, StreamingContext context)
      :
      base(info, context)
    {
      try
      {
        // SerializationInfo.GetValue throws when a name is absent, and the catch below turns that
        // into SerializationException, so a stream lacking any of these three list entries fails
        // to load.
        m_Cluster = (IList<IElement>)(info.GetValue("m_Cluster", typeof(IList<IElement>)));
        m_ECUSignal = (IList<IElement>)(info.GetValue("m_ECUSignal", typeof(IList<IElement>)));
        m_HILSignal = (IList<IElement>)(info.GetValue("m_HILSignal", typeof(IList<IElement>)));

        // Called after the lists are read and before any value is copied, so every parameter
        // exists with its default before a stored value replaces it.
        CreateParameters();

        object value;
        // A fixed en-US culture makes text conversion independent of the machine's culture: a
        // stored string "2.5" becomes 2.5 here, while a culture with comma decimals would read it
        // differently.
        IFormatProvider culture = CultureInfo.GetCultureInfo("en-US");

        // Each value is applied only when its key exists and its value is non-null; otherwise the
        // CreateParameters default stays. For example, a missing m_TXSlotSafetyMarginFactor leaves
        // 1.5 in place.
        if (m_DeserializedParametes.TryGetValue("m_LongNameEn", out value) && (value != null))
        {
          m_LongNameEn.Value = Convert.ToString(value, culture);
        }
        if (m_DeserializedParametes.TryGetValue("m_LongNameDe", out value) && (value != null))
        {
          m_LongNameDe.Value = Convert.ToString(value, culture);
        }
        if (m_DeserializedParametes.TryGetValue("m_DescriptionEn", out value) && (value != null))
        {
          m_DescriptionEn.Value = Convert.ToString(value, culture);
        }
        if (m_DeserializedParametes.TryGetValue("m_DescriptionDe", out value) && (value != null))
        {
          m_DescriptionDe.Value = Convert.ToString(value, culture);
        }

        if (m_DeserializedParametes.TryGetValue("m_RevisionLabel", out value) && (value != null))
        {
          m_RevisionLabel.Value = Convert.ToString(value, culture);
        }
        if (m_DeserializedParametes.TryGetValue("m_ECUNetworkFileName", out value) && (value != null))
        {
          m_ECUNetworkFileName.Value = Convert.ToString(value, culture);
        }
        if (m_DeserializedParametes.TryGetValue("m_ECUNetworkFileFormat", out value) && (value != null))
        {
          m_ECUNetworkFileFormat.Value = Convert.ToString(value, culture);
        }
        if (m_DeserializedParametes.TryGetValue("m_ECUNetworkFileVersion", out value) && (value != null))
        {
          m_ECUNetworkFileVersion.Value = Convert.ToString(value, culture);
        }
        if (m_DeserializedParametes.TryGetValue("m_ECUNetworkFileTime", out value) && (value != null))
        {
          // A missing or null entry keeps the default new DateTime(), which is DateTime.MinValue.
          m_ECUNetworkFileTime.Value = Convert.ToDateTime(value, culture);
        }

        if (m_DeserializedParametes.TryGetValue("m_DataManagerAssemblyVersion", out value) && (value != null))
        {
          // This value is cast rather than converted, so the stored object must already be a
          // Version; any other type throws InvalidCastException, which the catch replaces.
          m_DataManagerAssemblyVersion.Value = (Version)value;
        }

        if (m_DeserializedParametes.TryGetValue("m_FlexRayConfigurationManagerAssemblyVersion", out value) && (value != null))
        {
          m_FlexRayConfigurationManagerAssemblyVersion.Value = (Version)value;
        }

        if (m_DeserializedParametes.TryGetValue("m_TXSlotSafetyMarginFactor", out value) && (value != null))
        {
          m_TXSlotSafetyMarginFactor.Value = Convert.ToDouble(value, culture);
        }
        if (m_DeserializedParametes.TryGetValue("m_RXSlotSafetyMarginFactor", out value) && (value != null))
        {
          m_RXSlotSafetyMarginFactor.Value = Convert.ToDouble(value, culture);
        }
      }
      catch
      {
        // Any failure in the block, such as a missing list key, a failed conversion or a bad cast,
        // surfaces as a bare SerializationException with no message and no inner exception.
        throw new SerializationException();
      }
    }

    /// <summary>
    /// Calls the base first with the new SendMessage, then hands each of the three child lists that
    /// GetChildren serves to AddListToChildren.
    /// </summary>
    public override void RebuildInterconnections(SendMessage sendMessage)
    {
      base.RebuildInterconnections(sendMessage);

      AddListToChildren(m_Cluster);
      AddListToChildren(m_ECUSignal);
      AddListToChildren(m_HILSignal);
    }

    /// <summary>
    /// Strings and versions start as null, ECUNetworkFileTime starts at DateTime.MinValue, and the
    /// slot margin factors start at 1.5 for TX and 0.5 for RX. Only the two factors are created
    /// configurable.
    /// </summary>
    protected void CreateParameters()
    {
      CreateParameter(out m_LongNameEn, "LongNameEn", typeof(System.String), null, false);
      CreateParameter(out m_LongNameDe, "LongNameDe", typeof(System.String), null, false);
      CreateParameter(out m_DescriptionEn, "DescriptionEn", typeof(System.String), null, false);
      CreateParameter(out m_DescriptionDe, "DescriptionDe", typeof(System.String), null, false);
      
      CreateParameter(out m_RevisionLabel, "RevisionLabel", typeof(System.String), null, false);
      CreateParameter(out m_ECUNetworkFileName, "ECUNetworkFileName", typeof(System.String), null, false);
      CreateParameter(out m_ECUNetworkFileFormat, "ECUNetworkFileFormat", typeof(System.String), null, false);
      CreateParameter(out m_ECUNetworkFileVersion, "ECUNetworkFileVersion", typeof(System.String), null, false);
      CreateParameter(out m_ECUNetworkFileTime, "ECUNetworkFileTime", typeof(System.DateTime), new System.DateTime(), false);

      CreateParameter(out m_DataManagerAssemblyVersion, "DataManagerAssemblyVersion", typeof(System.Version), null, false);
      CreateParameter(out m_FlexRayConfigurationManagerAssemblyVersion, "FlexRayConfigurationManagerAssemblyVersion", typeof(System.Version), null, false);

      CreateParameter(out m_TXSlotSafetyMarginFactor, "TXSlotSafetyMarginFactor", typeof(System.Double), 1.5, true);
      CreateParameter(out m_RXSlotSafetyMarginFactor, "RXSlotSafetyMarginFactor", typeof(System.Double), 0.5, true);
    }

    #region ISerializable Members

    /// <summary>
    /// Demands serialization formatter permission from callers. Each key written here must match
    /// the name the deserialization constructor looks up. A mismatched parameter key makes that
    /// value fall back silently to its default; a mismatched list key makes loading fail.
    /// </summary>
    [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_Cluster", m_Cluster);
      info.AddValue("m_ECUSignal", m_ECUSignal);
      info.AddValue("m_HILSignal", m_HILSignal);

      // Parameter values are written as raw objects. The constructor turns them back per key,
      // casting the two versions and converting the rest with en-US culture.
      info.AddValue("m_LongNameEn", m_LongNameEn.Value);
      info.AddValue("m_LongNameDe", m_LongNameDe.Value);
      info.AddValue("m_DescriptionEn", m_DescriptionEn.Value);
      info.AddValue("m_DescriptionDe", m_DescriptionDe.Value);

      info.AddValue("m_RevisionLabel", m_RevisionLabel.Value);
      info.AddValue("m_ECUNetworkFileName", m_ECUNetworkFileName.Value);
      info.AddValue("m_ECUNetworkFileFormat", m_ECUNetworkFileFormat.Value);
      info.AddValue("m_ECUNetworkFileVersion", m_ECUNetworkFileVersion.Value);
      info.AddValue("m_ECUNetworkFileTime", m_ECUNetworkFileTime.Value);

      info.AddValue("m_DataManagerAssemblyVersion", m_DataManagerAssemblyVersion.Value);
      info.AddValue("m_FlexRayConfigurationManagerAssemblyVersion", m_FlexRayConfigurationManagerAssemblyVersion.Value);

      info.AddValue("m_TXSlotSafetyMarginFactor", m_TXSlotSafetyMarginFactor.Value);
      info.AddValue("m_RXSlotSafetyMarginFactor", m_RXSlotSafetyMarginFactor.Value);

      // The base class adds its own entries after Root's.
      base.GetObjectData(info, context);
    }
    #endregion

    #region IElement Members

    /// <summary>
    /// Serves three child types, each from its own list and returned as the field itself; any other
    /// type throws.
    /// </summary>
    public override IList<IElement> GetChildren(EElementType childType)
    {
      IList<IElement> list;

      switch (childType)
      {
        case EElementType.Cluster:
          {
            list = m_Cluster;
            break;
          }
        case EElementType.ECUSignal:
          {
            list = m_ECUSignal;
            break;
          }
        case EElementType.HILSignal:
          {
            list = m_HILSignal;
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
    /// Root has no parents: every parent type throws here, and RegisterParent and UnregisterParent
    /// below also always throw.
    /// </summary>
    public override IList<IElement> GetParents(EElementType parentType)
    {
      throw new IncorrectElementTypeException(parentType);
    }

    /// <summary>
    /// Appends to the list for the child's type before calling the base; an unsupported type throws
    /// first and changes nothing. Duplicates are not filtered.
    /// </summary>
    public override void RegisterChild(IElementSuperUser childElement)
    {
      IElement element = childElement as IElement;

      switch (childElement.Type)
      {
        case EElementType.Cluster:
          {
            m_Cluster.Add(element);
            break;
          }
        case EElementType.ECUSignal:
          {
            m_ECUSignal.Add(element);
            break;
          }
        case EElementType.HILSignal:
          {
            m_HILSignal.Add(element);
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
    /// Removes the first match from the list for the child's type. List.Remove ignores an absent
    /// element, and the base is called either way.
    /// </summary>
    public override void UnregisterChild(IElementSuperUser childElement)
    {
      IElement element = childElement as IElement;

      switch (childElement.Type)
      {
        case EElementType.Cluster:
          {
            m_Cluster.Remove(element);
            break;
          }
        case EElementType.ECUSignal:
          {
            m_ECUSignal.Remove(element);
            break;
          }
        case EElementType.HILSignal:
          {
            m_HILSignal.Remove(element);
            break;
          }
        default:
          {
            throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
          }
      }
      base.UnregisterChild(childElement);
    }

    public override void RegisterParent(IElementSuperUser parentElement)
    {
      throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
    }

    public override void UnregisterParent(IElementSuperUser parentElement)
    {
      throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
    }
    #endregion
  }
}
