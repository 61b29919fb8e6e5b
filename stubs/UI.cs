// A stand-in for the Unity engine, not the engine: events, the UI components and the text
// components, plus the namespaces that the scripts only name in using lines.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A listener set by the scene: a target, a method name and an optional argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> persistentCalls = new List<PersistentCall>();

        /// <summary>host: a listener as a scene file holds it; Instantiate points a copy's at the copies.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null) =>
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });

        protected void InvokePersistent(object[] dynamicArguments)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (!call.target)
                    continue;
                object[] arguments = call.argument != null ? new[] { call.argument } : dynamicArguments;
                MethodInfo method = Engine.FindMethod(call.target.GetType(), call.methodName, arguments.Length)
                    ?? Engine.FindMethod(call.target.GetType(), call.methodName, 0);
                // A persistent listener whose method is not found throws here; Unity instead
                // leaves such a call out of the invocation and goes on.
                if (method == null)
                    throw new MissingMethodException(call.target.GetType().Name, call.methodName);
                method.Invoke(call.target, method.GetParameters().Length == 0 ? null : arguments);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);

        public void Invoke()
        {
            InvokePersistent(Array.Empty<object>());
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in calls.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Selectable : Behaviour
    {
        /// <summary>
        /// interactable is a plain field that nothing in this stub reads, so a Button here still
        /// fires when it is false; in Unity a Button that is not interactable ignores presses.
        /// </summary>
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        [SerializeField] bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        /// <summary>A changed value fires onValueChanged.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        [SerializeField] float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (current == clamped)
                    return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string content = string.Empty;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public int caretPosition { get; set; }

        public string text
        {
            get => content;
            set
            {
                value ??= string.Empty;
                if (content == value)
                    return;
                content = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>Gives the field the keyboard; here typing comes from the host's set command.</summary>
        public void ActivateInputField()
        {
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        [SerializeField] float fill = 1f;

        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        [SerializeField] string content = string.Empty;
        public Color color = Color.white;

        public string text { get => content; set => content = value; }

        public void SetText(string sourceText) => content = sourceText;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Only using lines name this namespace.</summary>
    public class EventSystem : UnityEngine.Behaviour
    {
    }
}

namespace DG.Tweening
{
    /// <summary>Only using lines name this namespace.</summary>
    public static class DOTween
    {
    }
}
