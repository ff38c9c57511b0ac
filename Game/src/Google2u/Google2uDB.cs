/*
 * Declares string-keyed row and column lookups, plus a Unity component base whose Clear and
 * AddRowGeneric hooks do nothing unless overridden.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
    public interface IGoogle2uDB
    {
        IGoogle2uRow GetGenRow( string in_rowString );
    }

    public interface IGoogle2uRow
    {
        string GetStringData( string in_colID );
    }

    public class Google2uComponentBase : MonoBehaviour
    {
        public virtual void Clear( )
        {
        }

        /// <summary>
        /// The base ignores the given list of strings.
        /// </summary>
        public virtual void AddRowGeneric( List<string> input )
        {
        }
    }

}
