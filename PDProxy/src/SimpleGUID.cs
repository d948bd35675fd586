/*
 * Sequential-layout wrapper holding one System.Guid, so a GUID can travel inside marshaled
 * structures as a struct of its own type.
 */
using System;
using System.Runtime.InteropServices;

namespace PDProxy
{
	// logical wrapper for guid
	[StructLayout(LayoutKind.Sequential)]
	public struct SimpleGUID
	{
		/// <summary>
		/// Marshaled inline as the Guid's 16-byte value.
		/// </summary>
		[MarshalAs(UnmanagedType.Struct)]
		public Guid _GUID;
		public SimpleGUID(Guid guid)
		{
			_GUID = guid;
		}
		public Guid GUID
		{
			get { return (_GUID); }
			set { _GUID = value; }
		}
		/// <summary>
		/// Shared instance that wraps Guid.Empty.
		/// </summary>
		public static readonly SimpleGUID Zero = new SimpleGUID(Guid.Empty);
	}
}
