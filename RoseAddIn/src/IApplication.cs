using System;

namespace RoseAddIn
{
	
	/// <summary> RoseAddin is the class that gets accessed by Rose at runtime as
	/// an add-in. Rose automatically calls OnAppInit() as soon as RoseAddin is
	/// loaded. RoseAddin is under control of Rose until onShutdownCallback() is
	/// called, at which point it should stop using any RoseByLine objects.
	/// </summary>
	[ System.Runtime.InteropServices.Guid("4881941B-7473-43e7-B4E3-354FF71C7F4A"),
		com.ms.vjsharp.cor.JavaInterface]
	public interface IApplication
	{
		// Methods
		void  onKeyboardMouseCallback(int code, int key);
		
		/// <summary>
		/// Ends the host process after notifying the repository, so call it last.
		/// </summary>
		void  onShutdownCallback();
		
		int registerRemoteMBase(System.String tool_name);
		
		/// <summary>
		/// Returns false and clears the last message when nothing is waiting for tool_id.
		/// </summary>
		bool getRemoteMBaseMessage(int tool_id);
		
		System.String getDescription();
		
		int getOrigin();
		
		System.Object getReference();
		
		/// <summary>
		/// Returns the type of the last message read, or -1 if none.
		/// </summary>
		int getTypeX();
		
		long getTime();
		
		System.String getSecurityID();
	}
}
