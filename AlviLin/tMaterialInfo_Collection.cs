/*
 * Holds the model's materials, typed as tMaterialInfo on top of CollectionBase; the MD2 loader
 * adds at most one of them. Each typed member forwards to the inner list, and a validation hook
 * rejects any other value.
 */
using System;
using System.Collections.Generic;

namespace AlviLin
{
    public class tMaterialInfo_Collection : System.Collections.CollectionBase
    {
        public tMaterialInfo this[int index]
        {
            get { return ((tMaterialInfo)base.List[index]); }
            set { base.List[index] = value; }
        }

        public int Add(tMaterialInfo value) { return (base.List.Add(value)); }
        public int IndexOf(tMaterialInfo value) { return (base.List.IndexOf(value)); }
        public void Insert(int index, tMaterialInfo value) { base.List.Insert(index, value); }
        public void Remove(tMaterialInfo value) { base.List.Remove(value); }
        public bool Contains(tMaterialInfo value) { return (base.List.Contains(value)); }

        protected override void OnInsert(int index, object value) { }
        protected override void OnRemove(int index, object value) { }
        protected override void OnSet(int index, object oldValue, object newValue) { }
        /// <summary>
        /// CollectionBase calls this before add, insert, set and remove. The types must match
        /// exactly, so a subclass of tMaterialInfo is rejected, and a null value fails at GetType
        /// before the ArgumentException is reached.
        /// </summary>
        protected override void OnValidate(object value)
        {
            if (value.GetType() != System.Type.GetType("AlviLin.tMaterialInfo"))
                throw new ArgumentException("value must be of type tMaterialInfo.", "value");
        }
    }

}
