/*
 * Stores the loader's per-frame meshes as t3DObject on top of CollectionBase, so they can be read
 * back without casts. Each typed member forwards to the inner list, and the validation hook
 * rejects any other value.
 */
using System;
using System.Collections.Generic;

namespace AlviLin
{
    public class t3DObject_Collection : System.Collections.CollectionBase
    {
        public t3DObject this[int index]
        {
            get { return ((t3DObject)base.List[index]); }
            set { base.List[index] = value; }
        }

        public int Add(t3DObject value) { return (base.List.Add(value)); }
        public int IndexOf(t3DObject value) { return (base.List.IndexOf(value)); }
        public void Insert(int index, t3DObject value) { base.List.Insert(index, value); }
        public void Remove(t3DObject value) { base.List.Remove(value); }
        public bool Contains(t3DObject value) { return (base.List.Contains(value)); }

        protected override void OnInsert(int index, object value) { }
        protected override void OnRemove(int index, object value) { }
        protected override void OnSet(int index, object oldValue, object newValue) { }
        /// <summary>
        /// CollectionBase calls this before add, insert, set and remove. The exact runtime type is
        /// compared, so a subclass of t3DObject is rejected, and a null value fails at GetType
        /// before the throw is reached.
        /// </summary>
        protected override void OnValidate(object value)
        {
            if (value.GetType() != System.Type.GetType("AlviLin.t3DObject"))
                throw new ArgumentException("value must be of type t3DObject.", "value");
        }
    }

}
