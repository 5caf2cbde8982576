// Stand-in for Odin Inspector (Sirenix.OdinInspector): the inspector attributes the game puts on
// its fields and methods. They only shape the editor's inspector, so they hold their arguments
// and do nothing else. SerializedMonoBehaviour is a plain MonoBehaviour here.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public enum InfoMessageType { Info, Error }

    public enum TitleAlignments { Left }

    public enum ButtonSizes { Medium }

    /// <summary>
    /// Unity's own rules serialize this class, so a field that only Odin can serialize (a
    /// Dictionary, or a field of an interface type) is not saved. Odin's class saves such fields.
    /// </summary>
    public class SerializedMonoBehaviour : MonoBehaviour { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class BoxGroupAttribute : Attribute
    {
        public string GroupName;
        public bool ShowLabel;
        public bool CenterLabel;
        public float Order;

        public BoxGroupAttribute(string groupName, bool showLabel = true, bool centerLabel = false, float order = 0)
        {
            GroupName = groupName;
            ShowLabel = showLabel;
            CenterLabel = centerLabel;
            Order = order;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class FoldoutGroupAttribute : Attribute
    {
        public string GroupName;
        public bool Expanded;
        public float Order;

        public FoldoutGroupAttribute(string groupName, bool expanded, float order = 0)
        {
            GroupName = groupName;
            Expanded = expanded;
            Order = order;
        }

        public FoldoutGroupAttribute(string groupName, float order = 0)
        {
            GroupName = groupName;
            Order = order;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HorizontalGroupAttribute : Attribute
    {
        public string GroupName;
        public float Width;
        public float PaddingLeft;
        public float PaddingRight;

        public HorizontalGroupAttribute(string group, float width = 0)
        {
            GroupName = group;
            Width = width;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class TitleAttribute : Attribute
    {
        public string Title;
        public string Subtitle;
        public TitleAlignments TitleAlignment;
        public bool HorizontalLine;
        public bool Bold;

        public TitleAttribute(string title, string subtitle = null, TitleAlignments titleAlignment = TitleAlignments.Left, bool horizontalLine = true, bool bold = true)
        {
            Title = title;
            Subtitle = subtitle;
            TitleAlignment = titleAlignment;
            HorizontalLine = horizontalLine;
            Bold = bold;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ShowIfAttribute : Attribute
    {
        public string MemberName;
        public bool Animate;

        public ShowIfAttribute(string memberName, bool animate = true)
        {
            MemberName = memberName;
            Animate = animate;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HideIfAttribute : Attribute
    {
        public string MemberName;
        public bool Animate;

        public HideIfAttribute(string memberName, bool animate = true)
        {
            MemberName = memberName;
            Animate = animate;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class InfoBoxAttribute : Attribute
    {
        public string Message;
        public InfoMessageType InfoMessageType;
        public string VisibleIf;

        public InfoBoxAttribute(string message, InfoMessageType infoMessageType = InfoMessageType.Info, string visibleIfMemberName = null)
        {
            Message = message;
            InfoMessageType = infoMessageType;
            VisibleIf = visibleIfMemberName;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class DetailedInfoBoxAttribute : Attribute
    {
        public string Message;
        public string Details;
        public InfoMessageType InfoMessageType;
        public string VisibleIf;

        public DetailedInfoBoxAttribute(string message, string details, InfoMessageType infoMessageType = InfoMessageType.Info, string visibleIf = null)
        {
            Message = message;
            Details = details;
            InfoMessageType = infoMessageType;
            VisibleIf = visibleIf;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ValidateInputAttribute : Attribute
    {
        public string Condition;
        public string DefaultMessage;
        public InfoMessageType MessageType;

        public ValidateInputAttribute(string condition, string defaultMessage = null, InfoMessageType messageType = InfoMessageType.Error)
        {
            Condition = condition;
            DefaultMessage = defaultMessage;
            MessageType = messageType;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class PropertyOrderAttribute : Attribute
    {
        public float Order;

        public PropertyOrderAttribute(float order) { Order = order; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class OnInspectorGUIAttribute : Attribute
    {
        public string MethodName;
        public bool Append;

        public OnInspectorGUIAttribute(string methodName, bool append = true)
        {
            MethodName = methodName;
            Append = append;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
        public string Name;
        public ButtonSizes ButtonSize;

        public ButtonAttribute(string name, ButtonSizes buttonSize)
        {
            Name = name;
            ButtonSize = buttonSize;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class HideLabelAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class EnumToggleButtonsAttribute : Attribute { }
}
