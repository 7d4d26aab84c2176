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
    /// that no registration of the control names. A paste without an action goes only through the latter.
    /// </summary>
    public static class Facade
    {
        private static readonly List<Registration> s_registrations = new List<Registration>();

        public static void AddSupportedDrop(Control control, Type type, int priority, string singular,
            string plural, Func<object, IDragParam, DragDropEffects> getDropEffect, Action<object, IDragParam> doDrop)
        {
            s_registrations.Add(new Registration
            {
                Control = control, Type = type, Priority = priority, Singular = singular, Plural = plural,
                GetDropEffect = getDropEffect, DoDrop = doDrop
            });
        }

        public static void AddSupportedDrop(Control control, Type type, DragDropAction action, int priority,
            string singular, string plural, Func<object, IDragParam, DragDropEffects> getDropEffect,
            Action<object, IDragParam> doDrop)
        {
            AddSupportedDrop(control, type, priority, singular, plural, getDropEffect, doDrop);
            s_registrations[s_registrations.Count - 1].Action = action;
        }

        /// <summary>The clipboard's object that the control takes, or null.</summary>
        public static object GetClipBoardObject(Control control, IDragParam param)
        {
            return Find(control, Clipboard.GetDataObject(), r => true, out _);
        }

        /// <summary>The caption of the paste command, e.g. "Paste 2 appointments"; null when nothing fits.</summary>
        public static string GetPasteText(Control control, IDragParam param)
        {
            object data = Find(control, Clipboard.GetDataObject(), r => true, out Registration registration);
            if (data == null)
            {
                return null;
            }
            int count = (data as IDragItem)?.Count ?? 1;
            return LanguageService.GetString("paste_items", count, count == 1 ? registration.Singular : registration.Plural);
        }

        public static DragDropEffects GetDropEffect(Control control, DragEventArgs e, IDragParam param)
        {
            object data = Find(control, e.Data, r => true, out Registration registration);
            return data == null ? DragDropEffects.None : registration.GetDropEffect(data, param) & e.AllowedEffect;
        }

        /// <summary>Drops the dragged object onto the control.</summary>
        public static void DoDropAction(Control control, DragEventArgs e, IDragParam param)
        {
            Drop(control, e.Data, r => true, param);
        }

        /// <summary>Pastes the clipboard's object onto the control.</summary>
        public static void DoDropAction(Control control, IDragParam param)
        {
            Drop(control, Clipboard.GetDataObject(), r => r.Action == null, param);
        }

        /// <summary>Pastes the clipboard's object onto the control, only through a registration of the action.</summary>
        public static void DoDropAction(Control control, IDragParam param, DragDropAction action)
        {
            Drop(control, Clipboard.GetDataObject(), r => r.Action == action, param);
        }

        private static void Drop(Control control, IDataObject dataObject, Func<Registration, bool> usable, IDragParam param)
        {
            object data = Find(control, dataObject, usable, out Registration registration);
            if (data != null)
            {
                registration.DoDrop(data, param);
            }
        }

        /// <summary>The object that a usable registration of the control takes, by priority, and that registration.</summary>
        private static object Find(Control control, IDataObject dataObject, Func<Registration, bool> usable,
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
                if (!usable(registration) || !dataObject.GetDataPresent(registration.Type))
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
            public Control Control;
            public Type Type;
            public DragDropAction? Action;
            public int Priority;
            public string Singular;
            public string Plural;
            public Func<object, IDragParam, DragDropEffects> GetDropEffect;
            public Action<object, IDragParam> DoDrop;
        }
    }
}
