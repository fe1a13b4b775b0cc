// Stand-in for the native side of the host application that Module1 imports: its C runtime's
// operator new and delete, and the few host functions Module1 calls. The host is a 32-bit
// process, so blocks come from one region mapped below 2 GB, where a pointer fits in 32 bits.
// A DocItemCollection is a 4-byte block holding a pointer to its item array: a block whose
// first int is the item count, followed by that many DocItem pointers.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    internal static void* @new(uint size)
    {
        return NativeHost.Allocate(size);
    }

    internal static void delete(void* block, uint size)
    {
        NativeHost.Free(block);
    }

    internal static int GetDocWindowsHapIdMessage()
    {
        return NativeHost.HapIdMessage;
    }

    internal static void DocFormClosedCleanUp()
    {
        NativeHost.DocFormClosedCount++;
    }

    internal static void DestructDocItemCollection(DocItemCollection* collection)
    {
        int* items = (int*)*(int*)collection;
        if (items == null)
        {
            return;
        }
        for (int i = 1; i <= items[0]; i++)
        {
            DocItem_BeforeDestruct((DocItem*)items[i]);
            delete((void*)items[i], 4u);
        }
        delete(items, (uint)(4 * (items[0] + 1)));
        *(int*)collection = 0;
    }

    internal static char* GetCompanyFileConnectionString()
    {
        return NativeHost.ConnectionStringBlock;
    }
}

// What the host application holds and sets: its registered HapID message, how often the doc
// center form told it that it closed, the open company file's connection string, and the heap.
internal static unsafe class NativeHost
{
    private const int RegionSize = 64 << 20;
    private static readonly byte* region = MapRegion();
    private static uint used;
    private static readonly Dictionary<IntPtr, uint> live = new Dictionary<IntPtr, uint>();
    private static readonly Dictionary<uint, Stack<IntPtr>> released = new Dictionary<uint, Stack<IntPtr>>();
    private static string connectionString;

    internal static int HapIdMessage;
    internal static int DocFormClosedCount;
    internal static char* ConnectionStringBlock { get; private set; }

    internal static string ConnectionString
    {
        get { return connectionString; }
        set
        {
            if (ConnectionStringBlock != null)
            {
                Free(ConnectionStringBlock);
            }
            connectionString = value;
            ConnectionStringBlock = NewString(value);
        }
    }

    internal static bool IsLive(void* block)
    {
        return live.ContainsKey((IntPtr)block);
    }

    // A null-terminated UTF-16 copy of text in the heap, as the host passes its strings.
    internal static char* NewString(string text)
    {
        char* block = (char*)Allocate((uint)(2 * (text.Length + 1)));
        for (int i = 0; i < text.Length; i++)
        {
            block[i] = text[i];
        }
        return block;
    }

    // A 32-bit std::string of ANSI text: inline below 16 characters, else behind a pointer.
    internal static std.basic_string* NewStdString(string text)
    {
        std.basic_string* block = (std.basic_string*)Allocate(24);
        byte* chars = text.Length < 16 ? (byte*)block : (byte*)Allocate((uint)text.Length + 1);
        if (text.Length >= 16)
        {
            *(int*)block = (int)chars;
        }
        for (int i = 0; i < text.Length; i++)
        {
            chars[i] = (byte)text[i];
        }
        *(int*)((byte*)block + 16) = text.Length;
        *(int*)((byte*)block + 20) = Math.Max(text.Length, 15);
        return block;
    }

    internal static QBWPFTransactionWrapper* NewTransactionWrapper(WPFTransactionsCommon.Model.WPFTransactionEntity entity)
    {
        QBWPFTransactionWrapper* wrapper = (QBWPFTransactionWrapper*)Allocate(4);
        Module1.QBWPFTransactionWrapper_ref_init(wrapper);
        return Module1.QBWPFTransactionWrapper_init(wrapper, entity);
    }

    internal static void* Allocate(uint size)
    {
        size = (Math.Max(size, 1u) + 7u) & ~7u;
        Stack<IntPtr> stack;
        IntPtr block;
        if (released.TryGetValue(size, out stack) && stack.Count > 0)
        {
            block = stack.Pop();
        }
        else
        {
            if (used + size > RegionSize)
            {
                throw new OutOfMemoryException("The native stand-in heap is full.");
            }
            block = (IntPtr)(region + used);
            used += size;
        }
        live.Add(block, size);
        for (uint i = 0; i < size; i++)
        {
            ((byte*)block)[i] = 0;
        }
        return (void*)block;
    }

    internal static void Free(void* block)
    {
        uint size;
        if (!live.TryGetValue((IntPtr)block, out size))
        {
            throw new InvalidOperationException(string.Format("Block 0x{0:X} is not live.", (long)block));
        }
        live.Remove((IntPtr)block);
        Stack<IntPtr> stack;
        if (!released.TryGetValue(size, out stack))
        {
            released.Add(size, stack = new Stack<IntPtr>());
        }
        stack.Push((IntPtr)block);
    }

    private static byte* MapRegion()
    {
        const int ProtReadWrite = 3, MapPrivateAnonymous = 0x22;
        for (long hint = 0x10000000; hint + RegionSize <= 0x80000000L; hint += 0x4000000)
        {
            IntPtr mapped = mmap((IntPtr)hint, (UIntPtr)RegionSize, ProtReadWrite, MapPrivateAnonymous, -1, IntPtr.Zero);
            if ((long)mapped != -1 && (long)mapped + RegionSize <= 0x80000000L)
            {
                return (byte*)mapped;
            }
            if ((long)mapped != -1)
            {
                munmap(mapped, (UIntPtr)RegionSize);
            }
        }
        throw new OutOfMemoryException("No address range below 2 GB could be mapped.");
    }

    [DllImport("libc")]
    private static extern IntPtr mmap(IntPtr address, UIntPtr length, int protection, int flags, int fd, IntPtr offset);

    [DllImport("libc")]
    private static extern int munmap(IntPtr address, UIntPtr length);
}
