/*
 * Simulates a digital IO card in memory with 32 input and 32 output bits held in two BitArrays.
 * DoInit fills both with the default level. Write sets output bits and WriteInput sets input bits,
 * while the Read methods and IsHighVolt report them back, either one bit per port or 32 bits per
 * batch word.
 */
using System;
using System.Collections;
using Keyboard.Core;

namespace SeldeVan.IO
{
    public class LocalVisualIOController : AbstractIOController
    {
        /// <summary>
        /// Level returned for ports beyond the array: 1 when the default voltage is high, else 0.
        /// </summary>
        private int DefaultIoValue => DefaultVoltIsHighVolt ? 1 : 0;
        
        public override bool DoInit()
        {
            // With a high default every bit starts true, so ReadInputBatch(0) returns 0xFFFFFFFF
            // until bits are written.
            _inputBitArray.SetAll(DefaultVoltIsHighVolt);
            _outputBitArray.SetAll(DefaultVoltIsHighVolt);
            LoggerHelper.Debug("初始化本地虚拟IO！");
            return true;
        }

        public override bool DoUnInit()
        {
            LoggerHelper.Debug("卸载本地虚拟IO！");
            return true;
        }

        BitArray _inputBitArray = new BitArray(32);
        BitArray _outputBitArray = new BitArray(32);

        private bool IsPortExist(BitArray bitArray, int port)
        {
            return bitArray.Count > port;
        }

        public override int ReadInput(int port)
        {
            // Ports are 0-based and port n is bit n, as the writes and batch reads use them, so with
            // 32 bits, ports 0 to 31 are read here and port 32 or above returns the default level.
            return IsPortExist(_inputBitArray, port) ? Convert.ToInt32(_inputBitArray.Get(port)) : DefaultIoValue;
        }

        public override uint ReadInputBatch(int portNo)
        {
            // With 32 bits this gives one word, so any portNo of 1 or more falls back to word 0
            // below.
            int wordCount = (int) Math.Ceiling(_inputBitArray.Count/32.0);
            int[] intValue=new int[wordCount];
            
            // CopyTo packs bit n into bit n of the integer, so with only inputs 0 and 3 set the
            // word is 9.
            _inputBitArray.CopyTo(intValue,0);
            portNo = portNo >= wordCount ? 0 : portNo;
            return (uint) intValue[portNo];
        }

        public override int ReadOutput(int port)
        {
            return IsPortExist(_outputBitArray, port) ? Convert.ToInt32(_outputBitArray.Get(port)) : DefaultIoValue;
        }
        /// <summary>
        /// Packs the output bits into words the same way ReadInputBatch packs the inputs.
        /// </summary>
        public override uint ReadOutputBatch(int portNo)
        {
            int wordCount = (int) Math.Ceiling(_outputBitArray.Count/32.0);
            int[] intValue=new int[wordCount];
            
            _outputBitArray.CopyTo(intValue,0);
            portNo = portNo >= wordCount ? 0 : portNo;
            return (uint) intValue[portNo];
        }
        public override int Write(int port, int val)
        {
            try
            {
                // A port beyond the 32 bits gives -1. Any nonzero val sets the bit and zero clears
                // it.
                if (!IsPortExist(_outputBitArray, port))
                {
                    return -1;
                }
                // Writes use port as the bit index directly, so port 5 sets bit 5, which
                // ReadOutput(5) returns.
                _outputBitArray.Set(port, Convert.ToBoolean(val));
                
                return 0;
            }
            catch (Exception ex)
            {
                LoggerHelper.Error($"Write Output Port {port} Error",ex);
            }

            return -1;
        }
        /// <summary>
        /// Uses the same result codes as Write, but changes input bits, which ReadInput,
        /// ReadInputBatch and IsHighVolt then report.
        /// </summary>
        public virtual int WriteInput(int port, int val)
        {
            try
            {
                if (!IsPortExist(_inputBitArray, port))
                {
                    return -1;
                }
                _inputBitArray.Set(port, Convert.ToBoolean(val));
                
                return 0;
            }
            catch (Exception ex)
            {
                LoggerHelper.Error($"Write Input Port {port} Error",ex);
            }

            return -1;
        }
        public override int WriteBatch(int portNo, uint val)
        {
            _inputBitArray.SetAll(DefaultVoltIsHighVolt);
            return 0;
        }
        public override bool IsHighVolt(int port)
        {
            // Unlike ReadInput, a port out of range here gives false whatever the default level
            // is.
            if (_inputBitArray.Count <= port || port < 0)
                return false;
            // Reads bit port directly, as ReadInput does.
            return _inputBitArray.Get(port);
        }
        public override int CardNum => 0;
    }
}
