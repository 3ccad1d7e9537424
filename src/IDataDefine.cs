using System;using UnityEngine;
// 消息数据处理方法
public delegate void DataEventHandlerFunction(CEvent e);

// 消息处理方法
public delegate void EventHandlerFunction();
