/*
 * Stand-in for HFReader.dll, the native library of the HF reader, a device that is not on this
 * machine. The build compiles it with gcc into libHFReader.so beside the program, where Mono binds
 * DllImport("HFReader.dll") to it. It exports only the calls that MainFrm makes, with the argument
 * order that Ixvenor/RFID/HFReader.cs declares, and answers from the tags in its field: the text
 * file named by HFREADER_FIELD (see field.txt), read again at each Request and Inventory. Each
 * tag's memory lives as long as the process.
 */
#include <stdio.h>
#include <string.h>
#include <stdlib.h>

typedef unsigned char byte;

/* HFReader.Status */
enum { OK = 0x00, InductiveFieldClosed = 0x05, ISO15693TagResponseError = 0x0c,
	ISO15693NoTagError = 0x0e, ISO14443AOperationError = 0x10, ProtocolModelError = 0x1f,
	CommError = 0x83, PowerError = 0x84 };
/* HFReader.ISO14443AErrorCode */
enum { NoTags = 0x20, SelectFailed = 0x21, AuthFailed = 0x22, ReadFailed = 0x23, WriteFailed = 0x24,
	AntiCollFailed = 0x30, ULCollFailed = 0x33 };
/* HFReader.ISO15693ErrorCode */
enum { OperationNotSupported = 0x03, BlockNotAvailable = 0x10 };

enum { MIFARE1K, MIFARE4K, ULTRALIGHT, TAG15693 };
enum { NO_PROTOCOL, P14443A, P15693 };

typedef struct {
	int kind, uidLen, blockSize, blockCount;
	byte uid[8];
	byte mem[4096];
} Tag;

#define MAX_TAGS 64
#define MAX_INVENTORY 16
static Tag tags[MAX_TAGS];      /* every tag seen so far, with its memory */
static int tagsSeen;
static Tag *field[MAX_TAGS];    /* the tags in the field at the last reading */
static int fieldCount;

static int powered, rfOpen, protocol;
static Tag *current;            /* the 14443A tag that answered the last Request */
static int selected, authSector = -1;

static int sector_of(int block) { return block < 128 ? block / 4 : 32 + (block - 128) / 16; }
static int trailer_of(int sector) { return sector < 32 ? sector * 4 + 3 : 128 + (sector - 32) * 16 + 15; }

static void format_tag(Tag *t)
{
	int i;
	memset(t->mem, 0, sizeof t->mem);
	if (t->kind == ULTRALIGHT) {
		/* Pages 0 to 2 hold the 7-byte UID with its check bytes. */
		byte *u = t->uid;
		byte page0[4] = { u[0], u[1], u[2], (byte)(0x88 ^ u[0] ^ u[1] ^ u[2]) };
		memcpy(t->mem, page0, 4);
		memcpy(t->mem + 4, u + 3, 4);
		t->mem[8] = u[3] ^ u[4] ^ u[5] ^ u[6];
	} else if (t->kind != TAG15693) {
		/* Block 0 holds the UID and its check byte; each trailer holds key A, the access bits
		 * and key B, both keys at their default FFFFFFFFFFFF. */
		memcpy(t->mem, t->uid, 4);
		t->mem[4] = t->uid[0] ^ t->uid[1] ^ t->uid[2] ^ t->uid[3];
		for (i = 0; i < t->blockCount; i++)
			if (i == trailer_of(sector_of(i))) {
				byte trailer[16] = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x07, 0x80, 0x69,
					0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
				memcpy(t->mem + i * 16, trailer, 16);
			}
	}
}

static Tag *find_tag(int kind, const byte *uid, int len)
{
	int i;
	for (i = 0; i < tagsSeen; i++)
		if (tags[i].kind == kind && memcmp(tags[i].uid, uid, len) == 0)
			return &tags[i];
	return NULL;
}

/* One tag a line: MIFARE1K, MIFARE4K or ULTRALIGHT and the UID in hex, or ISO15693, the UID,
 * the block size and the block count. Returns -1 when the file cannot be read. */
static int read_field(void)
{
	static const char *kinds[] = { "MIFARE1K", "MIFARE4K", "ULTRALIGHT", "ISO15693" };
	static const int uidLens[] = { 4, 4, 7, 8 };
	const char *path = getenv("HFREADER_FIELD");
	FILE *f = path ? fopen(path, "r") : NULL;
	char line[256], kindName[32], hex[64];
	fieldCount = 0;
	if (!f)
		return -1;
	while (fgets(line, sizeof line, f) && fieldCount < MAX_TAGS) {
		int kind, i, blockSize = 16, blockCount = 0;
		byte uid[8];
		Tag *t;
		if (sscanf(line, "%31s %63s %d %d", kindName, hex, &blockSize, &blockCount) < 2 || kindName[0] == '#')
			continue;
		for (kind = 0; kind < 4 && strcmp(kindName, kinds[kind]) != 0; kind++)
			;
		if (kind == 4 || (int)strlen(hex) != uidLens[kind] * 2)
			continue;
		for (i = 0; i < uidLens[kind]; i++)
			sscanf(hex + i * 2, "%2hhx", &uid[i]);
		if (kind == MIFARE1K || kind == MIFARE4K)
			blockCount = kind == MIFARE1K ? 64 : 256;
		else if (kind == ULTRALIGHT) {
			blockSize = 4;
			blockCount = 16;
		} else if ((blockSize != 4 && blockSize != 8) || blockCount < 1 || blockCount > 256)
			continue;
		t = find_tag(kind, uid, uidLens[kind]);
		if (!t && tagsSeen < MAX_TAGS) {
			t = &tags[tagsSeen++];
			t->kind = kind;
			t->uidLen = uidLens[kind];
			t->blockSize = blockSize;
			t->blockCount = blockCount;
			memcpy(t->uid, uid, t->uidLen);
			format_tag(t);
		}
		if (t)
			field[fieldCount++] = t;
	}
	fclose(f);
	return 0;
}

/* What every tag command checks first, in this order. */
static int ready(int wanted)
{
	if (!powered)
		return PowerError;
	if (!rfOpen)
		return InductiveFieldClosed;
	if (protocol != wanted)
		return ProtocolModelError;
	return OK;
}

static int fail14443A(byte *errorCode, byte code)
{
	*errorCode = code;
	return ISO14443AOperationError;
}

int PowerOn(void)
{
	if (read_field() != 0)
		return CommError;
	powered = 1;
	return OK;
}

int PowerOnEx(int dvcType)
{
	(void)dvcType;
	return PowerOn();
}

int PowerOff(void)
{
	powered = rfOpen = 0;
	protocol = NO_PROTOCOL;
	current = NULL;
	return OK;
}

static int switch_to(int *setting, int value)
{
	if (!powered)
		return PowerError;
	*setting = value;
	current = NULL;
	return OK;
}

int OpenRf(void) { return switch_to(&rfOpen, 1); }
int CloseRf(void) { return switch_to(&rfOpen, 0); }
int ChangeTo14443A(void) { return switch_to(&protocol, P14443A); }
int ChangeTo15693(void) { return switch_to(&protocol, P15693); }

int ISO14443A_Request(byte requestMode, byte *cardtype, byte *errorCode)
{
	static const byte atqa[] = { 0x04, 0x02, 0x44 };
	int i, st = ready(P14443A);
	(void)requestMode;
	if (st != OK)
		return st;
	current = NULL;
	selected = 0;
	authSector = -1;
	read_field();
	for (i = 0; i < fieldCount && !current; i++)
		if (field[i]->kind != TAG15693)
			current = field[i];
	if (!current)
		return fail14443A(errorCode, NoTags);
	cardtype[0] = atqa[current->kind];
	cardtype[1] = 0x00;
	return OK;
}

/* Mifare cards answer Anticoll with their 4-byte UID, UltraLight tags ULAnticoll with their
 * 7-byte one, which also selects them. */
static int anticoll(byte *UID, byte *errorCode, int ultraLight)
{
	int st = ready(P14443A);
	if (st != OK)
		return st;
	if (!current)
		return fail14443A(errorCode, NoTags);
	if ((current->kind == ULTRALIGHT) != ultraLight)
		return fail14443A(errorCode, ultraLight ? ULCollFailed : AntiCollFailed);
	memcpy(UID, current->uid, current->uidLen);
	if (ultraLight)
		selected = 1;
	return OK;
}

int ISO14443A_Anticoll(byte *UID, byte *errorCode) { return anticoll(UID, errorCode, 0); }
int ISO14443A_ULAnticoll(byte *UID, byte *errorCode) { return anticoll(UID, errorCode, 1); }

int ISO14443A_Select(byte *UID, byte *capacityCode, byte *errorCode)
{
	int st = ready(P14443A);
	if (st != OK)
		return st;
	if (!current || current->kind == ULTRALIGHT || memcmp(UID, current->uid, 4) != 0)
		return fail14443A(errorCode, SelectFailed);
	selected = 1;
	*capacityCode = current->kind == MIFARE4K ? 0x18 : 0x08;
	return OK;
}

int ISO14443A_AuthKey(byte keyType, byte sector, byte *key, byte *errorCode)
{
	int st = ready(P14443A);
	if (st != OK)
		return st;
	authSector = -1;
	if (!current || !selected || current->kind == ULTRALIGHT || keyType > 1
		|| sector >= (current->kind == MIFARE1K ? 16 : 40)
		|| memcmp(current->mem + trailer_of(sector) * 16 + (keyType == 0 ? 0 : 10), key, 6) != 0)
		return fail14443A(errorCode, AuthFailed);
	authSector = sector;
	return OK;
}

/* A Mifare block is open to Read and Write once its sector is authenticated. */
static int mifare_open(byte block)
{
	return block < current->blockCount && sector_of(block) == authSector;
}

int ISO14443A_Read(byte blockNumber, byte *data, byte *errorCode)
{
	int i, st = ready(P14443A);
	if (st != OK)
		return st;
	if (!current || !selected)
		return fail14443A(errorCode, ReadFailed);
	if (current->kind == ULTRALIGHT) {
		/* Four pages from the one asked for, rolling over past the last page. */
		if (blockNumber >= 16)
			return fail14443A(errorCode, ReadFailed);
		for (i = 0; i < 16; i++)
			data[i] = current->mem[((blockNumber + i / 4) % 16) * 4 + i % 4];
		return OK;
	}
	if (!mifare_open(blockNumber))
		return fail14443A(errorCode, ReadFailed);
	memcpy(data, current->mem + blockNumber * 16, 16);
	return OK;
}

int ISO14443A_Write(byte blockNumber, byte *data, byte *errorCode)
{
	int st = ready(P14443A);
	if (st != OK)
		return st;
	if (!current || !selected)
		return fail14443A(errorCode, WriteFailed);
	if (current->kind == ULTRALIGHT) {
		/* Pages 0 and 1 hold the UID. */
		if (blockNumber < 2 || blockNumber >= 16)
			return fail14443A(errorCode, WriteFailed);
		memcpy(current->mem + blockNumber * 4, data, 4);
		return OK;
	}
	if (blockNumber == 0 || !mifare_open(blockNumber))
		return fail14443A(errorCode, WriteFailed);
	memcpy(current->mem + blockNumber * 16, data, 16);
	return OK;
}

int ISO15693_Inventory(byte state, byte *DSFIDAndUID, byte *tagCount, byte *errorCode, byte AFI)
{
	int i, n = 0, st = ready(P15693);
	(void)state;
	(void)errorCode;
	(void)AFI;
	if (st != OK)
		return st;
	read_field();
	for (i = 0; i < fieldCount && n < MAX_INVENTORY; i++)
		if (field[i]->kind == TAG15693) {
			DSFIDAndUID[n * 9] = 0x00;
			memcpy(DSFIDAndUID + n * 9 + 1, field[i]->uid, 8);
			n++;
		}
	*tagCount = (byte)n;
	return n > 0 ? OK : ISO15693NoTagError;
}

/* Finds the addressed 15693 tag among those in the field; *st tells why none answers. */
static Tag *addressed(const byte *UID, int *st)
{
	int i;
	*st = ready(P15693);
	if (*st != OK)
		return NULL;
	for (i = 0; i < fieldCount; i++)
		if (field[i]->kind == TAG15693 && memcmp(field[i]->uid, UID, 8) == 0)
			return field[i];
	*st = ISO15693NoTagError;
	return NULL;
}

int ISO15693_GetTagInfo(byte state, byte *InformationFlag, byte *UIDO, byte *DSFID, byte *AFI,
	byte *MemorySize, byte *ICReference, byte *errorCode, byte *UID)
{
	int st;
	Tag *t = addressed(UID, &st);
	(void)state;
	(void)errorCode;
	if (!t)
		return st;
	*InformationFlag = 0x0F;
	memcpy(UIDO, t->uid, 8);
	*DSFID = 0x00;
	*AFI = 0x00;
	MemorySize[0] = (byte)(t->blockCount - 1);
	MemorySize[1] = (byte)(t->blockSize - 1);
	*ICReference = 0x00;
	return OK;
}

/* Finds the block that a read or write addresses: option bit 0x04 must match 8-byte blocks. */
static byte *block_of(byte state, byte blockNumber, byte *errorCode, byte *UID, Tag **t, int *st)
{
	*t = addressed(UID, st);
	if (!*t)
		return NULL;
	*st = ISO15693TagResponseError;
	if (((state & 0x04) != 0) != ((*t)->blockSize == 8))
		*errorCode = OperationNotSupported;
	else if (blockNumber >= (*t)->blockCount)
		*errorCode = BlockNotAvailable;
	else {
		*st = OK;
		return (*t)->mem + blockNumber * (*t)->blockSize;
	}
	return NULL;
}

int ISO15693_ReadSingleBlock(byte state, byte blockNumber, byte *securityStatus, byte *Data,
	byte *errorCode, byte *UID)
{
	int st;
	Tag *t;
	byte *block = block_of(state, blockNumber, errorCode, UID, &t, &st);
	if (block) {
		memcpy(Data, block, t->blockSize);
		*securityStatus = 0x00;
	}
	return st;
}

int ISO15693_WriteSingleBlock(byte state, byte blockNumber, byte *Data, byte *errorCode, byte *UID)
{
	int st;
	Tag *t;
	byte *block = block_of(state, blockNumber, errorCode, UID, &t, &st);
	if (block)
		memcpy(block, Data, t->blockSize);
	return st;
}
