using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.Client.Language;

namespace PELDEBEX.Client.DragDrop
{
    /// <summary>
    /// Where dragged and copied objects may be dropped: each control registers the types it takes. A
    /// registration with an action takes only objects of that action; one without takes those of an action
    /// that no registration of the control names.
    /// </summary>
    public static class Facade
    {
        private static readonly List<Registration> s_registrations = new List<Registration>();

        public static void AddSupportedDrop(Control control, Type type, int priority, string singular,
            string plural, Func<object, IDragParam, DragDropEffects> getDropEffect, Action<object, IDragParam> doDrop)
        {
            s_registrations.Add(new Registration(control, type, null, priority, singular, plural, getDropEffect, doDrop));
        }

        public static void AddSupportedDrop(Control control, Type type, DragDropAction action, int priority,
            string singular, string plural, Func<object, IDragParam, DragDropEffects> getDropEffect,
            Action<object, IDragParam> doDrop)
        {
            s_registrations.Add(new Registration(control, type, action, priority, singular, plural, getDropEffect, doDrop));
        }

        /// <summary>The clipboard's object that the control takes, or null.</summary>
        public static object GetClipBoardObject(Control control, IDragParam param)
        {
            return Find(control, Clipboard.GetDataObject(), null, out _);
        }

        /// <summary>The caption of the paste command, e.g. "Paste 2 appointments"; null when nothing fits.</summary>
        public static string GetPasteText(Control control, IDragParam param)
        {
            object data = Find(control, Clipboard.GetDataObject(), null, out Registration registration);
            if (data == null)
            {
                return null;
            }
            int count = (data as IDragItem)?.Count ?? 1;
            return LanguageService.GetString("paste_items", count, count == 1 ? registration.Singular : registration.Plural);
        }

        public static DragDropEffects GetDropEffect(Control control, DragEventArgs e, IDragParam param)
        {
            object data = Find(control, e.Data, null, out Registration registration);
            return data == null ? DragDropEffects.None : registration.GetDropEffect(data, param) & e.AllowedEffect;
        }

        /// <summary>Drops the dragged object onto the control.</summary>
        public static void DoDropAction(Control control, DragEventArgs e, IDragParam param)
        {
            Drop(control, e.Data, null, param);
        }

        /// <summary>Pastes the clipboard's object onto the control.</summary>
        public static void DoDropAction(Control control, IDragParam param)
        {
            Drop(control, Clipboard.GetDataObject(), null, param);
        }

        /// <summary>Pastes the clipboard's object onto the control, only through a registration of the action.</summary>
        public static void DoDropAction(Control control, IDragParam param, DragDropAction action)
        {
            Drop(control, Clipboard.GetDataObject(), action, param);
        }

        private static void Drop(Control control, IDataObject dataObject, DragDropAction? action, IDragParam param)
        {
            object data = Find(control, dataObject, action, out Registration registration);
            if (data != null)
            {
                registration.DoDrop(data, param);
            }
        }

        /// <summary>The object that a registration of the control takes, by priority, and that registration.</summary>
        private static object Find(Control control, IDataObject dataObject, DragDropAction? action,
            out Registration found)
        {
            found = null;
            if (dataObject == null)
            {
                return null;
            }
            List<Registration> own = s_registrations.Where(r => r.Control == control).ToList();
            foreach (Registration registration in own.OrderByDescending(r => r.Priority))
            {
                if (!dataObject.GetDataPresent(registration.Type) || action != null && registration.Action != action)
                {
                    continue;
                }
                object data = dataObject.GetData(registration.Type);
                DragDropAction? dataAction = (data as IDragItem)?.DragDropAction;
                bool takes = registration.Action == null
                    ? own.All(r => r.Action == null || r.Action != dataAction)
                    : registration.Action == dataAction;
                if (takes)
                {
                    found = registration;
                    return data;
                }
            }
            return null;
        }

        private class Registration
        {
            public Registration(Control control, Type type, DragDropAction? action, int priority, string singular,
                string plural, Func<object, IDragParam, DragDropEffects> getDropEffect, Action<object, IDragParam> doDrop)
            {
                Control = control;
                Type = type;
                Action = action;
                Priority = priority;
                Singular = singular;
                Plural = plural;
                GetDropEffect = getDropEffect;
                DoDrop = doDrop;
            }

            public Control Control { get; }

            public Type Type { get; }

            public DragDropAction? Action { get; }

            public int Priority { get; }

            public string Singular { get; }

            public string Plural { get; }

            public Func<object, IDragParam, DragDropEffects> GetDropEffect { get; }

            public Action<object, IDragParam> DoDrop { get; }
        }
    }
}
