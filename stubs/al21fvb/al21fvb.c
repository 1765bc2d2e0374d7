/*
 * Stand-in for al21fvb.dll, the Windows library of an outside compression library that
 * src/ArchiveLib/AL.cs calls and that can't be had here. It holds only the nine functions AL.cs
 * declares. Memory storages are real; it does not reproduce the library's compression:
 * ALDecompress copies its input into the output storage.
 * Built by src/StitchEdit.csproj as libal21fvb.so, which Mono loads for "al21fvb.dll".
 */
#include <stdlib.h>
#include <string.h>

typedef struct
{
    unsigned char *data;
    int size;
    int position;
    int isOpen;
} Storage;

typedef struct
{
    short level;
} Decompressor;

void *newALGlDecompressor(short level)
{
    Decompressor *d = malloc(sizeof(Decompressor));
    d->level = level;
    return d;
}

/* Copies the user buffer, or starts empty when it is null. */
void *newALWinMemory(const char *bufferName, const unsigned char *userBuffer, int userBufferSize)
{
    Storage *s = calloc(1, sizeof(Storage));
    if (userBuffer != NULL && userBufferSize > 0)
    {
        s->data = malloc(userBufferSize);
        memcpy(s->data, userBuffer, userBufferSize);
        s->size = userBufferSize;
    }
    return s;
}

/* Fills the output with iLength bytes of the input; leaves its position at the end, as a write does. */
int ALDecompress(void *hDecomp, Storage *hInput, Storage *hOutput, int iLength)
{
    free(hOutput->data);
    hOutput->data = malloc(iLength > 0 ? iLength : 1);
    memcpy(hOutput->data, hInput->data, iLength);
    hOutput->size = iLength;
    hOutput->position = iLength;
    return 0;
}

int ALMemoryBaseGetBufferSize(Storage *hBuffer)
{
    return hBuffer->size;
}

/* Reads from the current position; returns the count read. */
int ALStorageReadBuffer(Storage *hBuffer, unsigned char *outBuffer, int length)
{
    int left = hBuffer->size - hBuffer->position;
    int n = length < left ? length : left;
    if (n <= 0)
        return 0;
    memcpy(outBuffer, hBuffer->data + hBuffer->position, n);
    hBuffer->position += n;
    return n;
}

void deleteALStorage(Storage *hBuffer)
{
    free(hBuffer->data);
    free(hBuffer);
}

int ALStorageSeek(Storage *hBuffer, int position)
{
    hBuffer->position = position;
    return 0;
}

int ALStorageIsOpen(Storage *hBuffer)
{
    return hBuffer->isOpen;
}

void ALStorageOpen(Storage *hBuffer)
{
    hBuffer->isOpen = 1;
}
