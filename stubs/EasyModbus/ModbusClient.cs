// Stand-in for the EasyModbus library's ModbusClient (not served by the package registry here):
// a Modbus RTU master over System.IO.Ports.SerialPort with functions 03 and 04, only the members
// that Project2 calls.
using System;
using System.IO;
using System.IO.Ports;

namespace EasyModbus
{
public class ModbusClient
	{
	private System.IO.Ports.SerialPort	port;

	public string		SerialPort;
	public byte			UnitIdentifier		= 1;
	public int			Baudrate			= 9600;
	public Parity		Parity				= Parity.None;
	public StopBits		StopBits			= StopBits.One;
	public int			ConnectionTimeout	= 1000;
	public int			NumberOfRetries		= 3;

	public bool Connected
		{
		get { return port != null && port.IsOpen; }
		}

	public void Connect()
		{
		System.IO.Ports.SerialPort serialPort	= new System.IO.Ports.SerialPort(SerialPort, Baudrate, Parity, 8, StopBits);

		serialPort.WriteTimeout	= ConnectionTimeout;
		serialPort.Open();
		port					= serialPort;
		}

	public void Disconnect()
		{
		if(port != null)
			{
			port.Close();
			port	= null;
			}
		}

	public int[] ReadHoldingRegisters(int startingAddress, int quantity)
		{
		return ReadRegisters(3, startingAddress, quantity);
		}

	public int[] ReadInputRegisters(int startingAddress, int quantity)
		{
		return ReadRegisters(4, startingAddress, quantity);
		}

	// Sends one request and returns the register values; a lost or damaged answer is asked
	// for again up to NumberOfRetries times, an exception reply is not.
	private int[] ReadRegisters(byte function, int startingAddress, int quantity)
		{
		byte[]	request	= { UnitIdentifier, function, (byte)(startingAddress >> 8), (byte)startingAddress, (byte)(quantity >> 8), (byte)quantity, 0, 0 };
		int		attempt	= 0;

		if(!Connected)
			{
			// The EasyModbus library throws its own SerialPortNotOpenedException here; this stub
			// throws InvalidOperationException.
			throw new InvalidOperationException("Serial port not opened");
			}

		AppendCrc(request);

		while(true)
			{
			try
				{
				return Exchange(request, quantity);
				}
			catch(Exception ex) when (ex is TimeoutException || ex is InvalidDataException)
				{
				if(++attempt > NumberOfRetries)
					{
					throw;
					}
				}
			}
		}

	private int[] Exchange(byte[] request, int quantity)
		{
		byte[]	answer;
		int[]	values	= new int[quantity];

		port.ReadTimeout	= ConnectionTimeout;
		port.DiscardInBuffer();
		port.Write(request, 0, request.Length);

		answer	= new byte[3];
		ReadExactly(answer, 0, 3);

		if((answer[1] & 0x80) != 0)
			{
			Array.Resize(ref answer, 5);
			ReadExactly(answer, 3, 2);
			CheckCrc(answer, request);
			// An exception reply becomes a plain IOException in this stub, where the library
			// throws its own exception class for each code.
			throw new IOException("Modbus exception code " + answer[2]);
			}

		Array.Resize(ref answer, 5 + answer[2]);
		ReadExactly(answer, 3, answer.Length - 3);
		CheckCrc(answer, request);

		if(answer[1] != request[1] || answer[2] != quantity * 2)
			{
			throw new InvalidDataException("Unexpected answer");
			}

		for(int i = 0; i < quantity; i++)
			{
			values[i]	= answer[3 + 2 * i] << 8 | answer[4 + 2 * i];
			}

		return values;
		}

	private void ReadExactly(byte[] buffer, int offset, int count)
		{
		while(count > 0)
			{
			int iRead	= port.Read(buffer, offset, count);

			offset	+= iRead;
			count	-= iRead;
			}
		}

	private static void CheckCrc(byte[] answer, byte[] request)
		{
		int iLength	= answer.Length - 2;
		int iCrc	= Crc16(answer, iLength);

		if(answer[0] != request[0] || answer[iLength] != (byte)iCrc || answer[iLength + 1] != (byte)(iCrc >> 8))
			{
			throw new InvalidDataException("CRC check failed");
			}
		}

	private static void AppendCrc(byte[] frame)
		{
		int iCrc	= Crc16(frame, frame.Length - 2);

		frame[frame.Length - 2]	= (byte)iCrc;
		frame[frame.Length - 1]	= (byte)(iCrc >> 8);
		}

	// CRC-16/MODBUS: polynomial 0xA001 (reflected 0x8005), start 0xFFFF, low byte sent first.
	private static int Crc16(byte[] data, int length)
		{
		int iCrc	= 0xFFFF;

		for(int i = 0; i < length; i++)
			{
			iCrc	^= data[i];

			for(int iBit = 0; iBit < 8; iBit++)
				{
				iCrc	= (iCrc & 1) != 0 ? (iCrc >> 1) ^ 0xA001 : iCrc >> 1;
				}
			}

		return iCrc;
		}
	}
}
