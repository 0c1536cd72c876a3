/*
 * Exposes the native HFReader.dll to C# through P/Invoke. It covers reader power and RF field
 * control, switching between ISO 15693, ISO 14443A and ISO 14443B modes, and card commands for ISO
 * 14443A, DESFire, ISO 14443B and ISO 15693 tags. Nested enums give names to the numeric codes.
 * Every import returns an int, and most card commands also write a one-byte code into a ref
 * errorCode argument. The class keeps no state of its own, so any required call order is enforced
 * only by the native library and the reader, not here.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixvenor.RFID
{
    /// <summary>
    /// Static and stateless: each method is a direct extern binding that is resolved from
    /// HFReader.dll the first time it is called. A missing DLL therefore raises
    /// DllNotFoundException, and a missing export raises EntryPointNotFoundException, at that call
    /// rather than at startup.
    /// </summary>
    public static class HFReader
    {
        /// <summary>
        /// EntryPoint names the export explicitly, so the C# method name can change without
        /// breaking the binding, but the string must match the DLL export exactly.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "PowerOn")]
        public static extern int PowerOn();

        /// <summary>
        /// The Ex variants add a dvcType int that is passed through by value. The plain forms take
        /// no arguments at all.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "PowerOnEx")]
        public static extern int PowerOnEx(int dvcType);

        [DllImport("HFReader.dll", EntryPoint = "PowerOff")]
        public static extern int PowerOff();

        [DllImport("HFReader.dll", EntryPoint = "PowerOffEx")]
        public static extern int PowerOffEx(int dvcType);

        /// <summary>
        /// UnmanagedType.Bool marshals the flag as a 4-byte Win32 BOOL through a pointer. Any
        /// nonzero value the native side writes comes back as true, and zero comes back as false.
        /// Because ref is in/out, the caller's current value is also passed in.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "GetPowerStatus")]
        public static extern int GetPowerStatus(
            [MarshalAs(UnmanagedType.Bool)]ref bool sstatus);

        /// <summary>
        /// Boolean is the same type as bool, so this marshals exactly like GetPowerStatus with the
        /// extra dvcType argument.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "GetPowerStatusEx")]
        public static extern int GetPowerStatusEx(int dvcType,
            [MarshalAs(UnmanagedType.Bool)]  ref Boolean sstatus);

        [DllImport("HFReader.dll", EntryPoint = "OpenRf")]
        public static extern int OpenRf();

        [DllImport("HFReader.dll", EntryPoint = "CloseRf")]
        public static extern int CloseRf();

        /// <summary>
        /// The byte[] arguments are blittable, so the marshaller pins them and hands the native
        /// code a bare pointer with no length. The caller must allocate versionInfo, RFU and trType
        /// at least as large as the DLL writes. readerType and inventoryScanTime come back as
        /// single bytes.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "GetReaderInfo")]
        public static extern int GetReaderInfo(byte[] versionInfo, byte[] RFU,
            ref byte readerType, byte[] trType,   ref byte inventoryScanTime);

        /// <summary>
        /// The protocol switch calls take no arguments, and the int result is the only thing they
        /// return to show whether the switch took effect.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "ChangeTo15693")]
        public static extern int ChangeTo15693();

        [DllImport("HFReader.dll", EntryPoint = "ChangeTo14443A")]
        public static extern int ChangeTo14443A();

        [DllImport("HFReader.dll", EntryPoint = "ChangeTo14443B")]
        public static extern int ChangeTo14443B();

        /// <summary>
        /// cardtype is filled in place by the native code. errorCode is a single byte passed by
        /// pointer and overwritten.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_Request")]
        public static extern int ISO14443A_Request(byte requestMode,
		    byte[] cardtype, ref byte errorCode);

        /// <summary>
        /// UID is written into the caller's array, which must already be long enough because no
        /// size travels with the pointer.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_Anticoll")]
        public static extern int ISO14443A_Anticoll(byte[] UID,
		    ref byte errorCode);

        /// <summary>
        /// Follows the same output pattern as ISO14443A_Anticoll, with an extra leading byte passed
        /// by value.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_Anticoll2")]
        public static extern int ISO14443A_Anticoll2(byte Encoll,
		    byte[] UID, ref byte errorCode);

        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_ULAnticoll")]
        public static extern int ISO14443A_ULAnticoll(byte[] UID, 
            ref byte errorCode);
       
        /// <summary>
        /// UID is passed as a pointer to the caller's bytes. capacityCode and errorCode are single
        /// bytes written back.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_Select")]
        public static extern int ISO14443A_Select(byte[] UID,
            ref byte capacityCode, ref byte errorCode);

        /// <summary>
        /// key is passed as a raw pointer, so its length is whatever the native side reads. keyType
        /// and sector go by value as single bytes, which limits sector to 0–255.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint ="ISO14443A_AuthKey")]
        public static extern int ISO14443A_AuthKey(byte keyType, 
            byte sector, byte[] key,  ref byte errorCode);

        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_Halt")]
        public static extern int ISO14443A_Halt( ref byte errorCode);


        /// <summary>
        /// blockNumber is a byte, so addressable blocks run 0–255. data is read into, or written
        /// from, the caller's array in place.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_Read")]
        public static extern int ISO14443A_Read(byte blockNumber,
            byte[] data, ref byte errorCode);

        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_Write")]
        public static extern int ISO14443A_Write(byte blockNumber,
            byte[] data, ref byte errorCode);


        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_ULRead")]
        public static extern int ISO14443A_ULRead(byte pageNumber,
            byte[] data, ref byte errorCode);


        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_ULWrite")]
        public static extern int ISO14443A_ULWrite(byte pageNumber,
            byte[] data, ref byte errorCode);

        /// <summary>
        /// The value-block calls take their amounts as byte[] rather than int, so the caller
        /// chooses the byte layout. BitConverter.GetBytes, for example, follows the machine's byte
        /// order.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_InitValue")]
        public static extern int ISO14443A_InitValue(byte blockNumber, 
            byte[] initValue, ref byte errorCode);

        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_ReadValue")]
        public static extern int ISO14443A_ReadValue(byte blockNumber, 
            byte[] Value, ref byte errorCode);

        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_Increment")]
        public static extern int ISO14443A_Increment(byte blockNumber, 
            byte[] incValue, ref byte errorCode);

        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_Decrement")]
        public static extern int ISO14443A_Decrement(byte blockNumber, 
            byte[] decValue, ref byte errorCode);

        /// <summary>
        /// Restore and Transfer carry only a block number and report through errorCode, with no
        /// data buffer.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_Restore")]
        public static extern int ISO14443A_Restore(byte blockNumber, 
            ref byte errorCode);

        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_Transfer")]
        public static extern int ISO14443A_Transfer(byte blockNumber, 
            ref byte errorCode);

        /// <summary>
        /// Takes source and destination block numbers with an operationMode byte in one call. value
        /// is passed as a buffer, like the single-step value calls above.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_Value")]
        public static extern int ISO14443A_Value(byte operationMode,
            byte srcBlockNumber, byte destBlockNumber, byte[] value,
            ref byte errorCode);

        /// <summary>
        /// cmdLen is a byte, so a command is at most 255 bytes. respLen is written back as a byte,
        /// so respData needs room for up to 255 bytes to cover any length respLen can report.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "ISO14443A_TransparentCommand")]
        public static extern int ISO14443A_TransparentCommand(byte timeM, 
            byte timeN, byte cmdLen, byte[] cmdData,
            ref byte respLen, byte[] respData, ref byte errorCode);

 
          /// <summary>
          /// Unlike every Desfire import after it, this call takes no CID. Each later Desfire call
          /// starts with a CID byte and ends with a ref errorCode.
          /// </summary>
          [DllImport("HFReader.dll", EntryPoint = "Desfire_Anticoll")]
          public static extern int Desfire_Anticoll(byte[] UID,
            ref byte errorCode);

          /// <summary>
          /// RespData is filled in place and its length is not returned, so the caller must size it
          /// for the largest response.
          /// </summary>
          [DllImport("HFReader.dll", EntryPoint = "Desfire_Rats")]
          public static extern int Desfire_Rats(byte CID,
            byte[] RespData, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_Pps")]
          public static extern int Desfire_Pps(byte CID,  byte Div, ref byte errorCode);
		  
	      /// <summary>
	      /// Key here, and OldKey and NewKey in Desfire_ChangeKey, are raw pointers with no length
	      /// attached. Their arrays must hold as many bytes as the native side reads.
	      /// </summary>
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_Authenticate")]
          public static extern int Desfire_Authenticate(byte CID,  byte KeyNo,
            byte[] Key, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_ChangeKeySettings")]
          public static extern int Desfire_ChangeKeySettings( byte CID,
            byte KeySettings, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_GetKeySettings")]
          public static extern int Desfire_GetKeySettings(byte CID,
            ref byte KeySettings, ref byte MaxNoOfKeys, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_ChangeKey")]
          public static extern int Desfire_ChangeKey(byte CID,  byte KeyNo,
            byte[] OldKey, byte[] NewKey, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_GetKeyVersion")]
          public static extern int Desfire_GetKeyVersion(byte CID,  byte KeyNo,
            ref byte KeyVer, ref byte errorCode);
		  
	      /// <summary>
	      /// AID is a 32-bit int passed by value. DeleteApplication, SelectApplication and
	      /// GetApplicationIDs use the same form, so an ID read from GetApplicationIDs can be
	      /// passed back unchanged.
	      /// </summary>
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_CreateApplication")]
          public static extern int Desfire_CreateApplication(byte CID, int AID,
            byte KeySettings, byte NumberOfKeys, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_DeleteApplication")]
          public static extern int Desfire_DeleteApplication(byte CID, int AID,
            ref byte errorCode);
		  
	      /// <summary>
	      /// AIDs is an int array filled in place, and NumberOfAIDs comes back as a byte, so at
	      /// most 255 IDs can be reported. Read only the first NumberOfAIDs entries: a result of 3
	      /// means AIDs[0] to AIDs[2].
	      /// </summary>
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_GetApplicationIDs")]
          public static extern int Desfire_GetApplicationIDs(byte CID, 
            int[] AIDs, ref byte NumberOfAIDs, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_SelectApplication")]
          public static extern int Desfire_SelectApplication(byte CID, int AID,
            ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_FormatPICC")]
          public static extern int Desfire_FormatPICC(byte CID,
            ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_GetVersion")]
          public static extern int Desfire_GetVersion(byte CID, byte[] VerInfo, ref byte errorCode);
		  
	      /// <summary>
	      /// FileIDs follows the same pattern with bytes: NumberOfFileIDs tells how many leading
	      /// entries were written.
	      /// </summary>
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_GetFileIDs")]
          public static extern int Desfire_GetFileIDs(byte CID, byte[] FileIDs,
            ref byte NumberOfFileIDs, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_GetFileSettings")]
          public static extern int Desfire_GetFileSettings(byte CID, byte FileNo,
            byte[] FileSettings, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_ChangeFileSettings")]
          public static extern int Desfire_ChangeFileSettings( byte CID, byte FileNo,
            byte CommSet, byte[] AccessRights, ref byte errorCode );
		  
	      /// <summary>
	      /// The file-creation calls share CommSet and AccessRights. AccessRights is a raw pointer,
	      /// so its array must hold as many bytes as the native side reads. File sizes, record
	      /// sizes and record counts are 32-bit ints.
	      /// </summary>
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_CreateStdDataFile")]
          public static extern int Desfire_CreateStdDataFile(byte CID, byte FileNo,
            byte CommSet, byte[] AccessRights, int FileSize, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_CreateBackupDataFile")]
          public static extern int Desfire_CreateBackupDataFile( byte CID, byte FileNo,
            byte CommSet, byte[] AccessRights, int FileSize, ref byte errorCode);
		  
	      /// <summary>
	      /// LowerLimit, UpperLimit and Value are signed 32-bit ints. LimitedCreditEnabled is a
	      /// plain byte, not a marshalled bool.
	      /// </summary>
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_CreateValueFile")]
          public static extern int Desfire_CreateValueFile(byte CID, byte FileNo, 
            byte CommSet, byte[] AccessRights, Int32 LowerLimit, Int32 UpperLimit,
           Int32 Value, byte LimitedCreditEnabled,  ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_CreateLinearRecordDataFile")]
          public static extern int Desfire_CreateLinearRecordDataFile(byte CID, byte FileNo,
            byte CommSet, byte[] AccessRights, int RecordSize, int MaxNumOfRecords,
            ref byte errorCode);
            
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_CreateCyclicRecordDataFile")]
          public static extern int Desfire_CreateCyclicRecordDataFile( byte CID, byte FileNo,
            byte CommSet, byte[] AccessRights, int RecordSize, int MaxNumOfRecords,
            ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_DeleteFile")]
          public static extern int Desfire_DeleteFile(byte CID, byte FileNo,
            ref byte errorCode);
		  
	      /// <summary>
	      /// Offset and Length are ints, but dataLen comes back as a single byte, so the length
	      /// this call reports is limited to 0–255. Data must be allocated to hold it.
	      /// </summary>
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_ReadData")]
          public static extern int Desfire_ReadData(byte CID, byte FileNo, byte CommSet,
            int Offset, int Length, byte[] Data, ref byte dataLen, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_WriteData")]
          public static extern int Desfire_WriteData(byte CID,  byte FileNo, byte CommSet,
            int Offset, int Length, byte[] Data, ref byte errorCode);
		  
	      /// <summary>
	      /// Value is a ref int, so the native side writes a signed 32-bit result straight into the
	      /// caller's variable.
	      /// </summary>
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_GetValue")]
          public static extern int Desfire_GetValue(byte CID, byte FileNo, byte CommSet,
            ref int Value, ref byte errorCode);
		  
	      /// <summary>
	      /// Credit, Debit and Desfire_LitmitedCredit take the amount as a plain int, unlike the
	      /// byte[] amounts of the ISO 14443A value calls.
	      /// </summary>
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_Credit")]
          public static extern int Desfire_Credit(byte CID, byte FileNo, byte CommSet,
            int Value, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_Debit")]
          public static extern int Desfire_Debit(byte CID, byte FileNo, byte CommSet,
            int Value, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_LitmitedCredit")]
          public static extern int Desfire_LitmitedCredit(byte CID, byte FileNo, byte CommSet,
            int Value, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_WriteRecord")]
          public static extern int Desfire_WriteRecord(byte CID, byte FileNo, byte CommSet,
            Int32 Offset, Int32 Length, byte[] Data, ref byte errorCode);
		  
	      /// <summary>
	      /// Has the same limit as Desfire_ReadData: Data receives the records, and dataLen can
	      /// report at most 255 bytes.
	      /// </summary>
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_ReadRecord")]
          public static extern int Desfire_ReadRecord(byte CID, byte FileNo,
            byte CommSet, Int32 Offset, Int32 Length, byte[] Data, ref byte dataLen, ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_ClearRecordFile")]
          public static extern int Desfire_ClearRecordFile(byte CID, byte FileNo,
            ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_CommitTransaction")]
          public static extern int Desfire_CommitTransaction( byte CID,
            ref byte errorCode);
		  
	      [DllImport("HFReader.dll", EntryPoint = "Desfire_AbortTransaction")]
          public static extern int Desfire_AbortTransaction( byte CID,
            ref byte errorCode);

        /// <summary>
        /// Here errorCode comes before a trailing AFI byte. Arguments are matched by position, so
        /// this order must stay exactly as the export expects. PUPI, appdata and protocolInfo are
        /// buffers filled in place.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "ISO14443B_Request")]
        public static extern int ISO14443B_Request(byte mode,
           byte[] PUPI, byte[] appdata, byte[] protocolInfo,
            ref byte errorCode, byte AFI);

        [DllImport("HFReader.dll", EntryPoint = "ISO14443B_Anticoll")]
        public static extern int ISO14443B_Anticoll(byte mode,
            byte[] PUPI, byte[] appData, byte[] protocolInfo,
             ref byte errorCode, byte AFI);

        /// <summary>
        /// param1 to param4 go by value as bytes, and content is a single byte written back. PUPI
        /// is passed as a pointer to the caller's array.
        /// </summary>
        [DllImport("HFReader.dll", EntryPoint = "ISO14443B_SelectAndSet")]
        public static extern int ISO14443B_SelectAndSet(byte[] PUPI, byte CID,
            byte param1, byte param2, byte param3, byte param4, ref byte content,
            ref byte errorCode);
		  
	  [DllImport("HFReader.dll", EntryPoint = "ISO14443B_Halt")]
      public static extern int ISO14443B_Halt(byte[] PUPI,  ref byte errorCode);
	  
      /// <summary>
      /// Has the same length limits as ISO14443A_TransparentCommand: cmdLen and respLen are bytes,
      /// which caps both at 255.
      /// </summary>
      [DllImport("HFReader.dll", EntryPoint = "ISO14443B_TransparentCommand")]
      public static extern int ISO14443B_TransparentCommand(byte timeM, byte timeN,
        byte cmdLen, byte[] cmdData, ref byte respLen, byte[] respData,
        ref byte errorCode);
		  
	  /// <summary>
	  /// AFI again comes last, after errorCode. DSFIDAndUID receives results for tagCount tags, so
	  /// it must be sized for the most tags the caller expects. tagCount is a byte, so it ranges
	  /// 0–255.
	  /// </summary>
	  [DllImport("HFReader.dll", EntryPoint = "ISO15693_Inventory")]
      public static extern int ISO15693_Inventory(byte state, byte[] DSFIDAndUID,
        ref byte tagCount, ref byte errorCode, byte AFI);
		  
	  [DllImport("HFReader.dll", EntryPoint = "ISO15693_StayQuiet")]
      public static extern int ISO15693_StayQuiet(byte[] UID, ref byte errorCode);
		  
	  /// <summary>
	  /// The ISO 15693 block calls take a state byte first and the UID array last. UID is passed as
	  /// a pointer even where it is only read.
	  /// </summary>
	  [DllImport("HFReader.dll", EntryPoint = "ISO15693_ReadSingleBlock")]
      public static extern int ISO15693_ReadSingleBlock(byte state, byte blockNumber,
        ref byte securityStatus, byte[] Data, ref byte errorCode, byte[] UID);
	  /// <summary>
	  /// numberOfBlock is a byte, and Data receives every requested block in one buffer, so the
	  /// buffer size must grow with the count.
	  /// </summary>
	  [DllImport("HFReader.dll", EntryPoint = "ISO15693_ReadMultipleBlock")]
      public static extern int ISO15693_ReadMultipleBlock(byte state, byte startBlock,
        byte numberOfBlock, byte[] Data, ref byte errorCode, byte[] UID);
	  [DllImport("HFReader.dll", EntryPoint = "ISO15693_WriteSingleBlock")]
      public static extern int ISO15693_WriteSingleBlock(byte state, byte blockNumber,
        byte[] Data, ref byte errorCode, byte[] UID);
	  [DllImport("HFReader.dll", EntryPoint = "ISO15693_LockBlock")]
      public static extern int ISO15693_LockBlock(byte state, byte BlockNumber,
        ref byte errorCode, byte[] UID);
	  /// <summary>
	  /// Select and StayQuiet take only the UID and errorCode, with no state byte.
	  /// </summary>
	  [DllImport("HFReader.dll", EntryPoint = "ISO15693_Select")]
      public static extern int ISO15693_Select(byte[] UID, ref byte errorCode);
	  [DllImport("HFReader.dll", EntryPoint = "ISO15693_Ready")]
      public static extern int ISO15693_Ready(byte state, ref byte errorCode, byte[] UID);
	  [DllImport("HFReader.dll", EntryPoint = "ISO15693_WriteAFI")]
      public static extern int ISO15693_WriteAFI(byte state, byte AFI,
        ref byte errorCode, byte[] UID);
	  [DllImport("HFReader.dll", EntryPoint = "ISO15693_LockAFI")]
      public static extern int ISO15693_LockAFI(byte state,
        ref byte errorCode, byte[] UID);
	  [DllImport("HFReader.dll", EntryPoint = "ISO15693_WriteDSFID")]
      public static extern int ISO15693_WriteDSFID(byte state, byte DSFID,
        ref byte errorCode, byte[] UID);
	  [DllImport("HFReader.dll", EntryPoint = "ISO15693_LockDSFID")]
      public static extern int ISO15693_LockDSFID(byte state,
        ref byte errorCode, byte[] UID);
	  /// <summary>
	  /// UIDO and MemorySize are output arrays filled in place. InformationFlag, DSFID, AFI and
	  /// ICReference each come back as one byte. UID, the input, is last.
	  /// </summary>
	  [DllImport("HFReader.dll", EntryPoint = "ISO15693_GetTagInfo")]
      public static extern int ISO15693_GetTagInfo(byte state, ref byte InformationFlag,
        byte[] UIDO, ref byte DSFID, ref byte AFI, byte[] MemorySize,
        ref byte ICReference, ref byte errorCode, byte[] UID);

        /// <summary>
        /// Backed by byte, so an errorCode byte casts to it directly: (DesfireErrorCode)0xAE is
        /// AuthenticationError. A byte not listed, such as 0x00, still casts but has no name, and
        /// ToString gives "0". Use Enum.IsDefined to tell the two cases apart.
        /// </summary>
        public enum DesfireErrorCode : byte
        {
            NoChanges = 0x0C,
            OutOfEEPROMError = 0x0E,
            IllegalCmdCode = 0x1C,
            Integrity_Error = 0x1E,
            NoSuchKey = 0x40,
            LengthError = 0x7e,
            PermissionDenied = 0x9D,
            ParameterError = 0x9E,
            ApplicationNotFound = 0xA0,
            ApplIntegrityError = 0xA1,
            AuthenticationError = 0xAE,
            AdditionalFrame = 0xAF,
            BoundaryError = 0xBE,
            PICCIntegrityError = 0xC1,
            PICCDisabledError = 0xCD,
            CountError = 0xCE,
            DuplicateError = 0xDE,
            EEPROMError = 0xEE,
            FileNotFound = 0xF0,
            FileIntegrityError = 0xF1
        };

        /// <summary>
        /// Has no declared base type, so it is int-backed and an int result can be cast to it
        /// directly. A value not listed, such as 6, prints as "6".
        /// </summary>
        public enum Status
        {
            OK = 0x00,
            CmdLengthError = 0x01,
            CmdNotSupported = 0x02,
            OperandOutOfRange = 0x03,
            OperationNotAvailible = 0x04,
            InductiveFieldClosed = 0x05,          
            ISO15693InventoryOneError = 0x0a,
            ISO15693InventoryAllError = 0x0b,
            ISO15693TagResponseError = 0x0c,
            ISO15693NoTagError = 0x0e,
            ISO15693ExtensionError = 0x0f,
            ISO14443AOperationError = 0x10,
            ISO14443BOperationError = 0x1b,
            ProtocolModelError = 0x1f,
            DesfireOperationError = 0x20,      
            CommError = 0x83,
            PowerError = 0x84
        };

        /// <summary>
        /// Byte-backed like DesfireErrorCode. Its values span 0x10 to 0x33 and do not overlap
        /// ISO14443BErrorCode's 0x34 to 0x38.
        /// </summary>
        public enum ISO14443AErrorCode : byte
        {
            HaltFailed = 0x10,
            NoTags = 0x20,
            SelectFailed = 0x21,
            AuthFailed = 0x22,
            ReadFailed = 0x23,
            WriteFailed = 0x24,
            EWalletInitFailed = 0x25,
            ReadValueFailed = 0x26,
            DecIncFailed = 0x27,
            TransferFailed = 0x28,
            RWE2PROMFailed = 0x29,
            LoadKeyFailed = 0x2a,
            CheckWriteFailed = 0x2b,
            DataForCWError = 0x2c,
            ValueOperFailed = 0x2d,
            ULWriteFailed = 0x2e,
            AntiCollFailed = 0x30,
            MultiTags = 0x31,
            M1ULCollError = 0x32,
            ULCollFailed = 0x33
        };

        public enum ISO14443BErrorCode : byte
        {
            NoTags = 0x34,
            SelectFailed = 0x35,
            HaltFailed = 0x36,
            ExeTransCmdFailed = 0x37,
            AntiCollFailed = 0x38
        };

        /// <summary>
        /// The number 0x10 is BlockNotAvailable here, HaltFailed in ISO14443AErrorCode and
        /// ISO14443AOperationError in Status. Decode a code with the enum that matches the call it
        /// came from.
        /// </summary>
        public enum ISO15693ErrorCode : byte
        {
            CmdNotSupported = 0x01,
            CmdNotIdentified = 0x02,
            OperationNotSupported = 0x03,
            UnknownError = 0x0F,
            BlockNotAvailable = 0x10,
            BlockCannotLockAgain = 0x11,
            BlockIsLocked = 0x12,
            BlockNotOperate = 0x13,
            BlockCannotLock = 0x14
        };
    }
}
