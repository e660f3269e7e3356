/*
 * Holds one named, typed setting of an element. The Id and Type are fixed at construction, while
 * the Value, optional Min and Max bounds and the Configurable flag can be changed later through
 * setters. Configured is derived rather than stored: it is true exactly when Value is not null.
 */
using System;
using torneTec.FlexRayMM.MessageManager.Interfaces;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel
{
  [Serializable]
  internal class Parameter : IParameter
  {
    protected string m_Id;
    protected object m_Value;
    protected object m_Min;
    protected object m_Max;
    protected Type m_Type;
    protected bool m_Configurable;

    private SendMessage m_SendMessage;

    public Parameter(string id, Type type, object value, bool configurable, SendMessage sendMessage)
    {
      m_Id = id;
      m_Type = type;
      m_Configurable = configurable;
      m_SendMessage = sendMessage;
      m_Value = value;
    }

    /// <summary>
    /// Sets the same fields as the first constructor plus Min and Max; the first constructor leaves
    /// both null.
    /// </summary>
    public Parameter(string id, Type type, object min, object max, object value, bool configurable, SendMessage sendMessage)
    {
      m_Id = id;
      m_Type = type;
      m_Configurable = configurable;
      m_SendMessage = sendMessage;
      m_Value = value;
      m_Min = min;
      m_Max = max;
    }

    #region IParameter Members

    /// <summary>
    /// Replaces the SendMessage given to the constructor.
    /// </summary>
    public void UpdateSendMessage(SendMessage sendMessage)
    {
      m_SendMessage = sendMessage;
    }
    #endregion

    #region IParameter Members

    public object Min
    {
      set { m_Min = value; }
      get { return m_Min; }
    }

    public object Value
    {
      // Stores the value as given; the setter does not compare it with Type, Min or Max.
      set { m_Value = value; }
      get { return m_Value; }
    }

    public bool Configured
    {
      get { return m_Value != null; }
    }

    public bool Configurable
    {
      get { return m_Configurable; }
      set { m_Configurable = value; }
    }

    public object Max
    {
      set { m_Max = value; }
      get { return m_Max; }
    }

    public string Id
    {
      get { return m_Id; }
    }

    public Type Type
    {
      get { return m_Type; }
    }

    #endregion
  }
}
