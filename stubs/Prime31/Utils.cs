// Stands in for the Prime31 plug-ins' Utils: logObject writes an object, or each entry of a list,
// to the log.
using System.Collections;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject( object obj )
		{
			IEnumerable list = obj as IEnumerable;
			if( list != null && !( obj is string ) )
			{
				foreach( object item in list )
					UnityEngine.Debug.Log( item );
				return;
			}
			UnityEngine.Debug.Log( obj );
		}
	}
}
