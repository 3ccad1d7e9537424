/// <summary>
/// 事件管理接口
/// </summary>
public interface IDispatcher
{
    /// <summary>
    /// Every operation comes in a string-name form and an int-ID form, and each listener call also
    /// takes either a no-argument handler or one that receives a CEvent.
    /// </summary>
    void addEventListener(string eventName, EventHandlerFunction handler);
    void addEventListener(int eventID, EventHandlerFunction handler);
	void addEventListener(string eventName, DataEventHandlerFunction handler);
	void addEventListener(int eventID, DataEventHandlerFunction handler);
    void removeEventListener(string eventName, EventHandlerFunction handler);
    void removeEventListener(int eventID, EventHandlerFunction handler);
	void removeEventListener(string eventName, DataEventHandlerFunction handler);
	void removeEventListener(int eventID, DataEventHandlerFunction handler);

	/// <summary>
	/// dispatchEvent and dispatch have the same four overloads: an event key, with or without an
	/// extra object of data.
	/// </summary>
	void dispatchEvent(int eventID);
	void dispatchEvent(int eventID, object data);
    void dispatchEvent(string eventName);
	void dispatchEvent(string eventName, object data);

    void dispatch(int eventID);
    void dispatch(int eventID, object data);
    void dispatch(string eventName);
    void dispatch(string eventName, object data);

    void clearEvents();
}
