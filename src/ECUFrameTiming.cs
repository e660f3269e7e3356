/*
 * Abstract base for timing elements that sit below ECU frames and ECU LPDUs. It keeps one parent
 * list for each of these two kinds and rejects every child. Parent registration updates the
 * matching list and then calls the base class. It defines no parameters, serialization constructor
 * or RebuildInterconnections of its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using torneTec.FlexRayMM.MessageManager.Interfaces;



namespace torneTec.FlexRayMM.FlexRayDataModel
{
  internal abstract class ECUFrameTiming : Element
  {
    #region Member Lists
    private IList<IElement> m_ECUFrame;
    private IList<IElement> m_ECULPDU;
    #endregion

    #region Constructors
    public ECUFrameTiming(string id, SendMessage sendMessage) :
      base(id, sendMessage)
    {
      // Both parent lists start empty with default capacity, without the single-entry hint the ECU
      // lists use.
      m_ECULPDU = new List<IElement>();
      m_ECUFrame = new List<IElement>();                 
    }
    #endregion

    #region Common stuff 
      
    public override IList<IElement> GetChildren(EElementType childType)
    {
      switch (childType)
      {        
        default:
          throw new IncorrectElementTypeException(childType);
      }
    }

    /// <summary>
    /// Returns the live list, not a copy. ECUFrame and ECULPDU are the only parent kinds, and any
    /// other type throws.
    /// </summary>
    public override IList<IElement> GetParents(EElementType parentType)
    {
      switch (parentType)
      {
        case EElementType.ECUFrame:
          return m_ECUFrame;        
        case EElementType.ECULPDU:
          return m_ECULPDU;        
        default:
          throw new IncorrectElementTypeException(parentType);
      }
    }

    /// <summary>
    /// Always throws without reaching the base, so timing elements stay leaves.
    /// </summary>
    public override void RegisterChild(IElementSuperUser childElement)
    {
      switch (childElement.Type)
      {
        default:
          throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
      }
    }

    public override void UnregisterChild(IElementSuperUser childElement)
    {
      switch (childElement.Type)
      {
        default:
          throw new IncorrectElementTypeException(childElement.Id, childElement.Type);
      }
    }

    /// <summary>
    /// Files the parent into its list by type before calling the base; an unknown type throws and
    /// changes nothing.
    /// </summary>
    public override void RegisterParent(IElementSuperUser parentElement)
    {
      IElement castedElement = parentElement as IElement;

      switch (parentElement.Type)
      {
        case EElementType.ECUFrame:
          m_ECUFrame.Add(castedElement);
          break;
        case EElementType.ECULPDU:
          m_ECULPDU.Add(castedElement);
          break;
        default:
          throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
      }
      base.RegisterParent(parentElement);
    }

    /// <summary>
    /// Mirrors RegisterParent. Removing a parent that is not listed changes nothing, and only its
    /// first copy is removed.
    /// </summary>
    public override void UnregisterParent(IElementSuperUser parentElement)
    {
      IElement castedElement = parentElement as IElement;

      switch (parentElement.Type)
      {
        case EElementType.ECUFrame:
          m_ECUFrame.Remove(castedElement);
          break;
        case EElementType.ECULPDU:
          m_ECULPDU.Remove(castedElement);
          break;
        default:
          throw new IncorrectElementTypeException(parentElement.Id, parentElement.Type);
      }
      base.UnregisterParent(parentElement);
    }
    #endregion
  }
}
