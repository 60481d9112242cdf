/*
 * Passes video frames from the driver proxy to .NET subscribers. The driver calls
 * videoStreamingUpdate, which queues a copy of each frame on a ProcessingQueue. The queue's worker
 * later raises EventHandler with that frame. Errors from subscribers are logged through
 * EventInvokeQueue.Sensor and reported to EventHandlerExceptionNotifier, so they do not reach the
 * queue.
 */
using System;

using Brimeto.Ssi;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Core;
using Brimeto.Ssi.DriverCommon.Interfaces.Vision.Image;

using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;

using Brimeto.Ssi.Interfaces.Vision.Video;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    class VideoStreamingUpdateListener
		: IVideoStreamingUpdateListenerProxy, IListenerBridge<VideoStreamingUpdateEventArgs>
    {
        
		public VideoStreamingUpdateListener() 
            :base()
        {
			_eventQueue = new ProcessingQueue<ImageCapture>();
            // Sets the queue's limit to two pending frames.
            _eventQueue.MaxQueueSize = 2;
            _eventQueue.DoWork += new ProcessingQueue<ImageCapture>.DoWorkDlgt((sender, args) =>
            {
                try
                {
				   // Reads the handler once into a local, so a subscriber removed after the null
				   // check cannot make the call fail.
				   EventHandler<VideoStreamingUpdateEventArgs> handler = EventHandler;
                    if (handler != null)
                    {
                        handler(this, new VideoStreamingUpdateEventArgs(args.Work));
                    }
                }
                catch (Exception e)
                {
                    EventInvokeQueue.Sensor.ErrorLog("EventHandler<" + typeof(VideoStreamingUpdateEventArgs).FullName + ">",
                        e, "Triggering Event handler with " + typeof(VideoStreamingUpdateEventArgs).FullName);

                    EventHandlerExceptionNotifier.Instance.OnExceptionOccured(this, e);
                }
            });
        }

		private ProcessingQueue<ImageCapture> _eventQueue;

        #region IListenerBridge<VideoStreamingUpdateEventArgs> Members

        public IEventInvokeQueue<VideoStreamingUpdateEventArgs> EventInvokeQueue { get; set; }
		public EventHandler<VideoStreamingUpdateEventArgs> EventHandler { get; set; }

        #endregion

        public override void videoStreamingUpdate(VideoStreamingUpdateEventProxy arg0)
        {
            // Queues a clone, so the worker handles its own copy of the frame and not the proxy's.
            _eventQueue.QueueForWork(new ImageCapture(arg0.getImageCapture().clone()));
        }
    }
}
