namespace SeldeVan.IO
{
    public interface IIOController
    {
        /// <summary>
        /// Indicates whether the IOCard is initialized.
        /// </summary>
        bool Initialized { get; }

        /// <summary>
        /// The base port number of current IOCard registered in system.
        /// </summary>
        int PortNoStartedFrom { get; }

        /// <summary>
        /// The total number of IO cards in system
        /// </summary>
        int CardNum { get; }

        /// <summary>
        /// Error message of the last operation
        /// </summary>
        string LastError { get; set; }

        /// <summary>
        /// The time duration of signal in ms.
        /// </summary>
        int SignalDurationInMs { get; set; }

        /// <summary>
        /// High level is valid or low level is.
        /// e.g.   true, voltage of trigger signal becomes from low to high.
        ///        false, voltage of trigger signal becomes from high to low.
        /// </summary>
        bool DefaultVoltIsHighVolt { get; set; }

        /// <summary>
        /// Initialize the IOCard.
        /// </summary>
        /// <returns>true, if successful; false if it failed.</returns>
        bool Init();

        /// <summary>
        /// UnInitialize IOCard.
        /// </summary>
        /// <returns>true, if successful; false if it failed.</returns>
        bool UnInit();

        /// <summary>
        /// Read the status of the input port <paramref name="port"/>.
        /// </summary>
        /// <param name="port">The input port number.</param>
        /// <returns>
        /// <list type="bullet">
        /// <item> -1, if failed to do this operation. </item>
        /// <item> 0, this port is at low level. </item>
        /// <item> 1, this port is at high level. </item>
        /// </list></returns>
        int ReadInput(int port);

        /// <summary>
        /// Read the status of the input port <paramref name="port"/> for node <paramref name="node"/>.
        /// </summary>
        /// <param name="port">The input port number.</param>
        /// <param name="node">The node number.</param>
        /// <returns>
        /// <list type="bullet">
        /// <item> -1, if there is an error occurred while doing this operation. </item>
        /// <item> 0, this port is at low level. </item>
        /// <item> 1, this port is at high level. </item>
        /// </list></returns>
        int ReadInputEx(int port, int node);

        /// <summary>
        /// Read the status of all input ports of the port group <paramref name="portNo"/>, in binary format.
        /// </summary>
        /// <param name="portNo">The input port number link to this port group.</param>
        /// <returns>
        /// <list type="bullet">
        /// <item> -1, if failed to do this operation. </item>
        /// <item> >=0 , the binary format result of port group <paramref name="portNo"/>. </item>
        /// </list></returns>
        uint ReadInputBatch(int portNo);

        /// <summary>
        /// Read the status of all input ports of the port group <paramref name="portNo"/> for node number <paramref name="node"/>, in binary format.
        /// </summary>
        /// <param name="portNo">The input port number link to this port group.</param>
        /// <param name="node">The node number.</param>
        /// <returns>
        /// <list type="bullet">
        /// <item> -1, if failed to do this operation. </item>
        /// <item> >=0 , the binary format result of port group <paramref name="portNo"/>. </item>
        /// </list></returns>
        uint ReadInputBatchEx(int portNo, int node);

        /// <summary>
        /// Read the status of the output port <paramref name="port"/>.
        /// </summary>
        /// <param name="port">The output port number.</param>
        /// <returns>
        /// <list type="bullet">
        /// <item> -1, if there is an error occurred while doing this operation. </item>
        /// <item> 0, this port is at low level. </item>
        /// <item> 1, this port is at high level. </item>
        /// </list></returns>
        int ReadOutput(int port);

        /// <summary>
        /// Read the status of the output port <paramref name="port"/> for node <paramref name="node"/>.
        /// </summary>
        /// <param name="port">The output port number.</param>
        /// <param name="node">The node number.</param>
        /// <returns>
        /// <list type="bullet">
        /// <item> -1, if there is an error occurred while doing this operation. </item>
        /// <item> 0, this port is at low level. </item>
        /// <item> 1, this port is at high level. </item>
        /// </list></returns>
        int ReadOutputEx(int port, int node);

        /// <summary>
        /// Read the status of all output ports of the port group <paramref name="portNo"/>, in binary format.
        /// </summary>
        /// <param name="portNo">The output port number link to this port group.</param>
        /// <returns>
        /// <list type="bullet">
        /// <item> -1, if there is an error occurred while doing this operation. </item>
        /// <item> >=0 , the binary format result of port group <paramref name="portNo"/>. </item>
        /// </list></returns>
        uint ReadOutputBatch(int portNo);

        /// <summary>
        /// Read the status of all output ports of the port group <paramref name="portNo"/> for node number <paramref name="node"/>, in binary format.
        /// </summary>
        /// <param name="portNo">The output port number link to this port group.</param>
        /// <param name="node">The node number.</param>
        /// <returns>
        /// <list type="bullet">
        /// <item> -1, if there is an error occurred while doing this operation. </item>
        /// <item> >=0 , the binary format result of port group <paramref name="portNo"/>. </item>
        /// </list></returns>
        uint ReadOutputBatchEx(int portNo, int node);

        /// <summary>
        /// Set the output port <paramref name="port"/> to high level(<paramref name="val"/> = 1).
        /// </summary>
        /// <param name="port">The output port number.</param>
        /// <param name="val">The target value: 0, low; 1, high.</param>
        /// <returns><list type="bullet">
        /// For PPMC500: 
        /// <item>1, the port has been already at high level before this operation then this operation has no effect.</item>
        /// <item>0, the port has been already at low level before this operation operation and has been successfully set to high level.<item>
        /// For LMI1000:
        /// <item>1, no matter the port has been already at high level before this operation, this operation could always be complete successfully.</item>
        /// 
        /// For all IOCard: 
        /// <item>-1, if there is an error occurred while doing this operation.<item></list>.
        /// </returns>
        int Write(int port, int val);

        /// <summary>
        /// Set the output port <paramref name="port"/> to high level(<paramref name="val"/> = 1) for node <paramref name="node"/>.
        /// </summary>
        /// <param name="port">The output port number.</param>
        /// <param name="node">The node number.</param>
        /// <param name="val">The target value: 0, low; 1, high</param>
        /// <returns><list type="bullet">
        /// For PPMC500: 
        /// <item>1, the port has been already at high level before this operation then this operation has no effect.</item>
        /// <item>0, the port has been already at low level before this operation operation and has been successfully set to high level.<item>
        /// For LMI1000:
        /// <item>1, no matter the port has been already at high level before this operation, this operation could always be complete successfully.</item>
        /// 
        /// For all IOCard: 
        /// <item>-1, if there is an error occurred while doing this operation.<item></list>.
        /// </returns>
        int WriteEx(int port, int node, int val);

        /// <summary>
        /// Set the output port group to binary state, 1 column
        /// </summary>
        int WriteBatch(int portNo, uint val);

        /// <summary>
        /// Set the output port group to binary state, 2 columns
        /// </summary>
        int WriteBatchEx(int portNo, int node, uint val);

        /// <summary>
        /// Output a signal of the port <paramref name="port"/>, after the duration time <see cref="SignalDurationInMs"/>
        ///  set this output signal to invalid state.
        /// </summary>
        /// <param name="port">The output port number.</param>
        /// <returns>true, if successful; false if it failed.</returns>
        bool Signal(int port, int durationInMs, bool defaultHighVolt = true);

        /// <summary>
        /// Output a signal of the port <paramref name="port"/> asynchronously.
        /// after the duration time <see cref="SignalDurationInMs"/>  set this output signal to invalid state.
        /// </summary>
        /// <param name="port">The output port number.</param>
        bool SignalAsync(int port, int durationInMs, bool defaultHighVolt = true);

        /// <summary>
        /// Determines whether the signal state of the port <paramref name="port"/> is a high level or not.
        /// </summary>
        /// <param name="port">The port number.</param>
        /// <returns>true, if successful; false if it failed.</returns>
        bool IsHighVolt(int port);
    }
}
