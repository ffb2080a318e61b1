using System.IO;

namespace Branevik.Service1004mc.Util
{
    /// <summary>
    /// Contains a stream and buffer that is used to transfer the stream asynchronously.
    /// </summary>
    public class StreamAndBufferContainer<T>
    {
        /// <summary>
        /// The stream to transfer asynchronously.
        /// </summary>
        public readonly Stream ContainedStream;
        /// <summary>
        /// The buffer to use when transferring the stream asynchronously.  This is
        /// required to be an instance variable to prevent it from going out of
        /// scope prematurely.
        /// </summary>
        public readonly byte[] Buffer;
        /// <summary>
        /// The additional data that accompanies the stream for when the stream 
        /// transfer completes.
        /// </summary>
        public readonly T AdditionalData;

        /// <summary>
        /// Constructs a stream and buffer container from the given data.
        /// </summary>
        /// <param name="containedStream">
        /// The stream to transfer asynchronously.
        /// </param>
        /// <param name="buffer">
        /// The buffer to use when transferring the stream asynchronously.  This is
        /// required to be an instance variable to prevent it from going out of
        /// scope prematurely.
        /// </param>
        /// <param name="additionalData">
        /// The additional data that accompanies the stream for when the stream 
        /// transfer completes.
        /// </param>
        public StreamAndBufferContainer( Stream containedStream
            , byte[] buffer
            , T additionalData
            )
        {
            // The container keeps the given references as they are. The caller's buffer array is
            // stored, not copied, so the caller must not reuse it while a transfer is in progress.
            ContainedStream = containedStream;
            Buffer = buffer;
            AdditionalData = additionalData;
        }
    }
}
