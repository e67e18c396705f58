/*
 * Shows queued messages one at a time on a panel, each for its own duration; SetMessage only
 * enqueues and Update swaps them in.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class TimedMessageManager : MonoBehaviour
{
    public struct MessageItem
    {
        public string _msg;
        public float Time;
    }

    [SerializeField]
    Text messageText;
    [SerializeField]
    Image panelImage;

    Queue<MessageItem> messageList;
    float _timer;
    float _timerDone;

    /// <summary>
    /// messageList is created in Start, so calls must come after this component has started.
    /// </summary>
    public void SetMessage(string msg, float duration)
    {
        MessageItem _messageToAdd;

        _messageToAdd._msg = msg;
        _messageToAdd.Time = duration;

        messageList.Enqueue(_messageToAdd);
    }

    void Start()
    {
        _timerDone = 0;

        messageText.text = string.Empty;
        panelImage.enabled = false;

        messageList = new Queue<MessageItem>();
    }

    void Update()
    {
        if (_timerDone > 0)
        {
            _timer += Time.deltaTime;
        }

        // With nothing showing, _timerDone is 0 and this holds every frame, so the next queued
        // message appears at once; two 2-second messages queued together show back to back for 4
        // seconds.
        if (_timer >= _timerDone)
        {
            messageText.text = string.Empty;
            panelImage.enabled = false;
            _timerDone = 0;

            if (messageList.Count > 0)
            {
                panelImage.enabled = true;
                MessageItem _messageToShow = messageList.Dequeue();
                messageText.text = _messageToShow._msg;
                _timerDone = _messageToShow.Time;
                _timer = 0.0f;
            }
        }
    }
}
