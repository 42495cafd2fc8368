/*
 * Holds the animations that ParseAnimations builds, typed as tAnimationInfo on top of
 * CollectionBase. Each typed member forwards to the inner list, and a validation hook rejects any
 * other value.
 */
using System;
using System.Collections.Generic;

namespace AlviLin
{
    public class tAnimationInfo_Collection : System.Collections.CollectionBase
    {
        public tAnimationInfo this[int index]
        {
            get { return ((tAnimationInfo)base.List[index]); }
            set { base.List[index] = value; }
        }

        public int Add(tAnimationInfo value) { return (base.List.Add(value)); }
        public int IndexOf(tAnimationInfo value) { return (base.List.IndexOf(value)); }
        public void Insert(int index, tAnimationInfo value) { base.List.Insert(index, value); }
        public void Remove(tAnimationInfo value) { base.List.Remove(value); }
        public bool Contains(tAnimationInfo value) { return (base.List.Contains(value)); }

        protected override void OnInsert(int index, object value) { }
        protected override void OnRemove(int index, object value) { }
        protected override void OnSet(int index, object oldValue, object newValue) { }
        /// <summary>
        /// CollectionBase calls this before add, insert, set and remove. The types must match
        /// exactly, so a subclass of tAnimationInfo is rejected, and a null value fails at GetType
        /// before the ArgumentException is reached.
        /// </summary>
        protected override void OnValidate(object value)
        {
            if (value.GetType() != System.Type.GetType("AlviLin.tAnimationInfo"))
                throw new ArgumentException("value must be of type tAnimationInfo.", "value");
        }
    }

}
