using System;
using torneTec.FlexRayMM.MessageManager.Interfaces;

namespace torneTec.FlexRayMM.FlexRayDataModel.Interfaces
{
    /// <summary>
    /// A named, typed value of an element, with optional bounds.
    /// </summary>
    public interface IParameter
    {
        void UpdateSendMessage(SendMessage sendMessage);

        object Min { get; set; }

        object Value { get; set; }

        bool Configured { get; }

        bool Configurable { get; set; }

        object Max { get; set; }

        string Id { get; }

        Type Type { get; }
    }
}
