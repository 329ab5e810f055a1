/*
 * Low-level helpers that work on raw memory through pointers and fixed byte offsets. They wrap
 * Win32 critical sections and events, manage a wide string and a vector of 4-byte pointer slots,
 * and edit null-terminated byte strings in place (case changes, UTF-8 decode and encode,
 * comparison, trimming and removal). They also parse numbers with an optional hex prefix, check
 * template variables, and keep a pausable millisecond clock and a key-repeat accelerator. Those
 * last two rely on static fields shared across calls, so the order of pause, resume, start and
 * check calls decides their results. The string editors never allocate, so every destination
 * buffer must already be large enough.
 */
namespace DialogEditor
{
    internal partial class Module1
    {
        /// <summary>
        /// Treats the Mutex memory as a critical section, so InitMutex must have run on it and
        /// DestroyMutex must not have run since.
        /// </summary>
        internal unsafe static void LockMutex(Mutex* self)
        {
            EnterCriticalSection((_RTL_CRITICAL_SECTION*)self);
        }

        internal unsafe static void DestroyMutex(Mutex* self)
        {
            // Frees the section's internal resources. The memory cannot be locked again until
            // InitMutex runs on it.
            DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
        }

        internal unsafe static Mutex* InitMutex(Mutex* self)
        {
            // With a spin count of 4000, a contended lock spins that many times before the thread
            // waits in the kernel.
            InitializeCriticalSectionAndSpinCount((_RTL_CRITICAL_SECTION*)self, 4000u);
            // Returns self so construction can be chained like a constructor call.
            return self;
        }

        internal unsafe static std._Exception_ptr* CopyExceptionPtr(std._Exception_ptr* self, std._Exception_ptr* _Rhs)
        {
            __ExceptionPtrCopy((void*)self, (void*)_Rhs);
            return self;
        }

        /// <summary>
        /// Counts are in chars, and memmove allows the two ranges to overlap.
        /// </summary>
        internal unsafe static char* wmemmove(char* _S1, char* _S2, uint _N)
        {
            // Each char is 2 bytes, so _N is doubled to get a byte count. For example, 5 chars
            // move 10 bytes.
            return (char*)memmove((void*)_S1, (void*)_S2, _N * 2);
        }

        internal unsafe static char* MoveChars(char* _First1, char* _First2, uint _Count)
        {
            // Same byte computation as wmemmove: _Count chars become _Count * 2 bytes, and
            // overlapping ranges are allowed.
            return (char*)memmove((void*)_First1, (void*)_First2, _Count * 2);
        }

        /// <summary>
        /// Copies one 2-byte char as a short.
        /// </summary>
        internal unsafe static void AssignChar(char* _Left, char* _Right)
        {
            *(short*)_Left = *(short*)_Right;
        }

        /// <summary>
        /// Copies the parent's first 4-byte word into the iterator. A null parent leaves the
        /// iterator unchanged.
        /// </summary>
        internal unsafe static void AdoptContainer(std._Iterator_base12* self, std._Container_base12* _Parent)
        {
            if (_Parent != null)
            {
                *(int*)self = *(int*)_Parent;
            }
        }

        internal unsafe static std.td* AssignTd(std.td* self, std.td* other)
        {
            return self;
        }

        /// <summary>
        /// Copies nothing, so each Mutex keeps its own critical section and the target's section
        /// stays as it was.
        /// </summary>
        internal unsafe static Mutex* AssignMutex(Mutex* self, Mutex* other)
        {
            return self;
        }

        internal unsafe static MutexEvent* AssignMutexEvent(MutexEvent* self, MutexEvent* other)
        {
            return self;
        }

        /// <summary>
        /// The CreateEventA arguments give no security attributes, manual reset, an initially
        /// signaled state and no name. The handle is stored in the first 4 bytes.
        /// </summary>
        internal unsafe static MutexEvent* InitMutexEvent(MutexEvent* self)
        {
            *(int*)self = (int)CreateEventA(0, 1, 1, 0);
            return self;
        }

        internal unsafe static void DestroyMutexEvent(MutexEvent* self)
        {
            // Closes the handle stored by InitMutexEvent. Call it once for each successful init.
            CloseHandle(*(int*)self);
        }

        internal unsafe static MutexSpinlock* AssignMutexSpinlock(MutexSpinlock* self, MutexSpinlock* other)
        {
            return self;
        }

        /// <summary>
        /// Sets the empty state first (capacity 7 and size 0 at offsets 20 and 16, short buffer
        /// terminated) so WideStringAssign sees a valid empty string before copying all of _Right.
        /// </summary>
        internal unsafe static std.WideString* CopyWideString(std.WideString* self, std.WideString* _Right)
        {
            *(int*)((byte*)self + 20) = 7;
            *(int*)((byte*)self + 16) = 0;
            *(short*)self = 0;
            WideStringAssign(self, _Right, 0u, uint.MaxValue);
            return self;
        }

        /// <summary>
        /// Layout: offset 0 holds either the inline chars or a heap pointer, size is at 16 and
        /// capacity at 20. Clearing returns the string to the empty inline state.
        /// </summary>
        internal unsafe static void ClearWideString(std.WideString* self)
        {
            // A capacity of 8 or more means the chars live on the heap at the pointer in offset 0,
            // so that buffer is freed. Below 8 the chars are inline and nothing is freed.
            if (8u <= (uint)(*(int*)((byte*)self + 20)))
            {
                delete((void*)(*(int*)self));
            }
            *(int*)((byte*)self + 20) = 7;
            *(int*)((byte*)self + 16) = 0;
            *(short*)self = 0;
        }

        internal unsafe static uint WideStringLength(std.WideString* self)
        {
            // Size counts chars and excludes the terminator.
            return (uint)(*(int*)((byte*)self + 16));
        }

        internal unsafe static std.WideStringVal* InitStringValue(std.WideStringVal* self, std.WideCharAllocator* _Al)
        {
            return self;
        }

        internal unsafe static void DestroyStringValue(std.WideStringVal* self)
        {
        }

        internal unsafe static std.WideCharAllocator* AssignAllocator(std.WideCharAllocator* self, std.WideCharAllocator* other)
        {
            return self;
        }

        /// <summary>
        /// Updates the size and writes a terminator at the new end. The caller must keep _Newsize
        /// within the current capacity.
        /// </summary>
        internal unsafe static void SetWideStringSize(std.WideString* self, uint _Newsize)
        {
            *(int*)((byte*)self + 16) = (int)_Newsize;
            char* data;
            // Uses the same capacity test as ClearWideString to choose the active buffer, heap or
            // inline.
            if (8u <= (uint)(*(int*)((byte*)self + 20)))
            {
                data = (char*)(*(int*)self);
            }
            else
            {
                data = (char*)self;
            }
            // For example, a new size of 3 with an inline buffer puts the terminator in char slot
            // 3, which is bytes 6 and 7 of the object.
            data[_Newsize] = '\0';
        }

        /// <summary>
        /// The size argument is ignored, because delete needs only the pointer.
        /// </summary>
        internal unsafe static void DeallocateChars(std.WideCharAllocator* self, char* _Ptr, uint size)
        {
            delete((void*)_Ptr);
        }

        internal unsafe static uint WideStringMaxSize(std.WideString* self)
        {
            // One less than the value AllocatorMaxSize returns.
            return 2147483646u;
        }

        internal unsafe static char* AllocateChars(std.WideCharAllocator* self, uint _Count)
        {
            return AllocateWideChars(_Count, 0);
        }

        internal unsafe static uint AllocatorMaxSize(std.WideCharAllocator* self)
        {
            return 2147483647u;
        }

        /// <summary>
        /// Changes only the bytes 'A' to 'Z', by adding 32 (65 becomes 97). Other bytes, including
        /// UTF-8 multibyte bytes, are left alone. str must not be null; an empty string is left
        /// unchanged.
        /// </summary>
        internal unsafe static void ToLowerAscii(sbyte* str)
        {
            if (*str != 0)
            {
                do
                {
                    sbyte ch = *str;
                    if ((ch >= 'A') && (ch <= 'Z'))
                    {
                        *str = (sbyte)(ch + 32);
                    }
                    str += 1;
                } while (*str != 0);
            }
        }

        /// <summary>
        /// The mirror of ToLowerAscii: only 'a' to 'z' change, by subtracting 32.
        /// </summary>
        internal unsafe static void ToUpperAscii(sbyte* str)
        {
            if (*str != 0)
            {
                do
                {
                    sbyte ch = *str;
                    if ((ch >= 'a') && (ch <= 'z'))
                    {
                        *str = (sbyte)(ch - 32);
                    }
                    str += 1;
                } while (*str != 0);
            }
        }

        internal unsafe static sbyte* FindSubstring(sbyte* str, sbyte* sub_str)
        {
            // Returns a pointer into str at the first match, or null when there is none.
            return strstr(str, sub_str);
        }

        internal unsafe static sbyte* FindText(sbyte* str, sbyte* sub_str)
        {
            return strstr(str, sub_str);
        }

        internal static bool IsValidCodePoint(uint ucs)
        {
            // Rejects 65533, which DecodeUtf8 returns for malformed input, and anything above
            // 1114111, the highest Unicode code point.
            return ucs != 65533u && ucs <= 1114111u;
        }

        /// <summary>
        /// Decodes one UTF-8 sequence at str and returns its code point. If length is not null, the
        /// number of bytes consumed is written there.
        /// </summary>
        internal unsafe static uint DecodeUtf8(sbyte* str, uint* length)
        {
            byte lead = *(byte*)str;
            // Single-byte ASCII.
            if (lead < 128u)
            {
                if (length != null)
                {
                    *length = 1;
                }
                return lead;
            }
            // Leads from 128 to 193 are continuation bytes or overlong two-byte leads, so they
            // fall through to the error result.
            if (lead >= 194u)
            {
                sbyte second = str[1];
                // Every following byte must have the form 10xxxxxx. A terminator fails this test,
                // so truncated input never reads past the end.
                if ((byte)(second & 192) == 128)
                {
                    if (lead < 224u)
                    {
                        if (length != null)
                        {
                            *length = 2;
                        }
                        // Example: 0xC3 0xA9 gives (0xC3 & 31) * 64 + (0xA9 & 63) = 3 * 64 + 41 =
                        // 233.
                        return (uint)((*str & 31) * 64 + (str[1] & 63));
                    }
                    // Leads 224 to 239 start three-byte sequences. Lead 224 also needs a second
                    // byte of at least 160 to reject overlong forms. Leads of 240 and above take
                    // the four-byte branch.
                    if (lead < 240u)
                    {
                        if ((lead != 224 || (byte)second >= 160) && (byte)(str[2] & 192) == 128)
                        {
                            if (length != null)
                            {
                                *length = 3;
                            }
                            return (uint)(((*str & 15) * 64 + (str[1] & 63)) * 64 + (str[2] & 63));
                        }
                    }
                    else if ((lead != 240 || (byte)second >= 144)
                        && (lead < 244u || (lead == 244 && (byte)second <= 143))
                        && (byte)(str[2] & 192) == 128
                        && (byte)(str[3] & 192) == 128)
                    {
                        // Four-byte checks: lead 240 needs a second byte of at least 144 (not
                        // overlong), lead 244 needs a second byte of at most 143 (the result stays
                        // at or below 1114111), and leads above 244 are rejected.
                        if (length != null)
                        {
                            *length = 4;
                        }
                        return (uint)((((*str & 7) * 64 + (str[1] & 63)) * 64 + (str[2] & 63)) * 64 + (str[3] & 63));
                    }
                }
            }
            // Any failed check consumes exactly one byte. A caller that advances by length
            // therefore resumes at the next byte.
            if (length != null)
            {
                *length = 1;
            }
            return 65533u;
        }

        /// <summary>
        /// Writes 1 to 4 bytes to buf with no terminator and returns the count, so buf needs room
        /// for 4.
        /// </summary>
        internal unsafe static uint EncodeUtf8(uint ucs, sbyte* buf)
        {
            uint result;
            if (ucs < 128)
            {
                *buf = (sbyte)ucs;
                result = 1;
            }
            else if (ucs < 2048)
            {
                *buf = (sbyte)(ucs >> 6 | 192u);
                *(sbyte*)(buf + 1) = (sbyte)(ucs & 63 | 128u);
                // Example: 233 encodes as (233 >> 6) | 192 = 0xC3 and (233 & 63) | 128 = 0xA9.
                result = 2;
            }
            else if (ucs < 65536)
            {
                *buf = (sbyte)(ucs >> 12 | 224u);
                *(sbyte*)(buf + 1) = (sbyte)(ucs >> 6 & 63 | 128u);
                *(sbyte*)(buf + 2) = (sbyte)(ucs & 63 | 128u);
                // Example: 8364 gives 0xE2, 0x82 and 0xAC.
                result = 3;
            }
            else if (ucs <= 1114111)
            {
                *buf = (sbyte)(ucs >> 18 | 240u);
                *(sbyte*)(buf + 1) = (sbyte)(ucs >> 12 & 63 | 128u);
                *(sbyte*)(buf + 2) = (sbyte)(ucs >> 6 & 63 | 128u);
                *(sbyte*)(buf + 3) = (sbyte)(ucs & 63 | 128u);
                result = 4;
            }
            else
            {
                *buf = -17;
                *(sbyte*)(buf + 1) = -65;
                *(sbyte*)(buf + 2) = -67;
                // Values above 1114111 write a fixed three-byte sequence instead.
                result = 3;
            }
            return result;
        }

        internal unsafe static uint StringLength(sbyte* str)
        {
            sbyte* start = str;
            if (*str != 0)
            {
                do
                {
                    str += 1;
                } while (*str != 0);
            }
            // The byte count before the terminator; an empty string gives 0.
            return (uint)(str - start);
        }

        /// <summary>
        /// Counts every byte that is not of the form 10xxxxxx, which gives the number of code
        /// points in well-formed UTF-8. For example, "é" (0xC3 0xA9) counts as 1.
        /// </summary>
        internal unsafe static uint Utf8Length(sbyte* str)
        {
            sbyte ch = *str;
            uint count = 0u;
            if (ch != 0)
            {
                do
                {
                    if ((byte)(ch & 192) != 128)
                    {
                        count += 1u;
                    }
                    str += 1;
                    ch = *str;
                } while (ch != 0);
            }
            return count;
        }

        internal unsafe static bool StringEquals(sbyte* str1, sbyte* str2)
        {
            sbyte ch = *str1;
            while (ch != 0)
            {
                sbyte other = *str2;
                // A str2 that ends while str1 continues means the strings differ.
                if (other == 0 || ch != other)
                {
                    return false;
                }
                str1 += 1;
                str2 += 1;
                ch = *str1;
            }
            // str1 has ended, so the strings are equal only if str2 also ends here. "ab" against
            // "abc" is false.
            return *str2 == 0;
        }

        internal unsafe static bool StringEqualsIgnoreCase(sbyte* str1, sbyte* str2)
        {
            sbyte ch = *str1;
            while (ch != 0)
            {
                sbyte other = *str2;
                if (other == 0)
                {
                    return false;
                }
                // (byte)(ch + 191) <= 25 tests for 'A' to 'Z': 65 + 191 wraps to 0 and 90 + 191
                // wraps to 25.
                if ((byte)(ch + 191) <= 25)
                {
                    ch = (sbyte)(ch + 32);
                }
                if ((byte)(other + 191) <= 25)
                {
                    other = (sbyte)(other + 32);
                }
                if (ch != other)
                {
                    return false;
                }
                str1 += 1;
                str2 += 1;
                ch = *str1;
            }
            return *str2 == 0;
        }

        /// <summary>
        /// Trace with max_count 2 on "abc" and "abd": 'a' and 'b' match and the count reaches 0, so
        /// the loop returns true before 'c' and 'd' are compared.
        /// </summary>
        internal unsafe static bool StringEqualsN(sbyte* str1, sbyte* str2, uint max_count)
        {
            sbyte ch = *str1;
            while (ch != 0)
            {
                sbyte other = *str2;
                if (other == 0)
                {
                    break;
                }
                // Tested before the comparison, so the byte after the last counted position is
                // never compared.
                if (max_count == 0u)
                {
                    return true;
                }
                if (ch != other)
                {
                    return false;
                }
                str1 += 1;
                str2 += 1;
                max_count -= 1u;
                ch = *str1;
            }
            return max_count == 0u;
        }

        /// <summary>
        /// Same count logic as StringEqualsN, with 'A' to 'Z' folded to lower case as in
        /// StringEqualsIgnoreCase.
        /// </summary>
        internal unsafe static bool StringEqualsNIgnoreCase(sbyte* str1, sbyte* str2, uint max_count)
        {
            sbyte ch = *str1;
            while (ch != 0)
            {
                sbyte other = *str2;
                if (other == 0)
                {
                    break;
                }
                if (max_count == 0u)
                {
                    return true;
                }
                if ((byte)(ch + 191) <= 25)
                {
                    ch = (sbyte)(ch + 32);
                }
                if ((byte)(other + 191) <= 25)
                {
                    other = (sbyte)(other + 32);
                }
                if (ch != other)
                {
                    return false;
                }
                str1 += 1;
                str2 += 1;
                max_count -= 1u;
                ch = *str1;
            }
            return max_count == 0u;
        }

        /// <summary>
        /// Adds value to every byte before the terminator, wrapping within sbyte. For example,
        /// value 1 turns "abc" into "bcd".
        /// </summary>
        internal unsafe static void ShiftChars(sbyte* str, int value)
        {
            if (*str != 0)
            {
                sbyte* ptr = str;
                do
                {
                    *ptr = (sbyte)(*ptr + value);
                    ptr += 1;
                } while (*ptr != 0);
            }
        }

        /// <summary>
        /// Drops the first len bytes by copying the rest down, terminator included. "hello" with
        /// len 2 becomes "llo". len must not exceed the string length.
        /// </summary>
        internal unsafe static void RemovePrefix(sbyte* str, int len)
        {
            // A null pointer or a len of zero or less leaves the string unchanged.
            if (str == null || len <= 0)
            {
                return;
            }
            sbyte* source = str + len;
            sbyte ch = *source;
            if (ch != 0)
            {
                do
                {
                    *str = ch;
                    str += 1;
                    source += 1;
                    ch = *source;
                } while (ch != 0);
            }
            *str = 0;
        }

        /// <summary>
        /// Prepends from to the string in to, in place. to must have room for both strings plus the
        /// terminator.
        /// </summary>
        internal unsafe static void InsertPrefix(sbyte* to, sbyte* from)
        {
            if (to == null || from == null)
            {
                return;
            }
            sbyte* fromEnd = from;
            while (*fromEnd != 0)
            {
                fromEnd += 1;
            }
            int length = (int)(fromEnd - from);
            if (length != 0)
            {
                sbyte* ptr = to;
                while (*ptr != 0)
                {
                    ptr += 1;
                }
                // Moves the bytes from the terminator backwards by length, so the overlapping
                // shift never overwrites a byte before it is read. For to "cd" and from "ab", the
                // terminator moves to index 4, 'd' to 3 and 'c' to 2.
                do
                {
                    ptr[length] = *ptr;
                    ptr -= 1;
                } while (ptr >= to);
                sbyte* target = to;
                sbyte ch = *from;
                // Copies from without its terminator, because the shifted terminator is already in
                // place. The example gives "abcd".
                while (ch != 0)
                {
                    *target = ch;
                    target += 1;
                    from += 1;
                    ch = *from;
                }
            }
        }

        /// <summary>
        /// Removes each run from a begin byte through the next end byte, both included, in place.
        /// For example, "a(b)c" with '(' and ')' becomes "ac".
        /// </summary>
        internal unsafe static void RemoveEnclosed(sbyte* str, sbyte begin, sbyte end)
        {
            if (str == null)
            {
                return;
            }
            int index = 0;
            if (*str != 0)
            {
                sbyte* ptr = str;
                do
                {
                    if (*ptr == begin)
                    {
                        // The search for end starts after begin and does not track nesting:
                        // "(a(b)c)" loses "(a(b)" and keeps "c)".
                        int last = index + 1;
                        sbyte ch = str[index + 1];
                        if (ch != 0)
                        {
                            while (ch != end)
                            {
                                last++;
                                ch = str[last];
                                if (ch == 0)
                                {
                                    break;
                                }
                            }
                        }
                        // An unclosed run stops at the terminator, which is kept.
                        int count = last - index + (str[last] != 0 ? 1 : 0);
                        sbyte* target = ptr;
                        if (ptr != null && count > 0)
                        {
                            sbyte moved = ptr[count];
                            while (moved != 0)
                            {
                                *target = moved;
                                target += 1;
                                moved = target[count];
                            }
                            *target = 0;
                        }
                        // Steps back one place so the loop's increment lands on the same position,
                        // which now holds the byte that followed the run. Adjacent runs such as
                        // "(a)(b)" are then both removed.
                        index--;
                        ptr -= 1;
                    }
                    index++;
                    ptr += 1;
                } while (*ptr != 0);
            }
        }

        /// <summary>
        /// Removes every occurrence of word. The search restarts at the removal point, so an
        /// occurrence formed by joining the text around a removed one is removed too. An empty
        /// word removes nothing.
        /// </summary>
        internal unsafe static void RemoveWord(sbyte* str, sbyte* word)
        {
            if (str == null || word == null || *word == 0)
            {
                return;
            }
            sbyte* ptr = strstr(str, word);
            if (ptr == null)
            {
                return;
            }
            do
            {
                // Example: "abcbc" without "bc" first becomes "abc" (bc at index 1 removed), and
                // the next search from index 1 leaves "a".
                int length = (int)StringLength(word);
                sbyte* target = ptr;
                if (ptr != null && length > 0)
                {
                    sbyte ch = ptr[length];
                    if (ch != 0)
                    {
                        do
                        {
                            *target = ch;
                            target += 1;
                            ch = target[length];
                        } while (ch != 0);
                    }
                    *target = 0;
                }
                // Searches again from ptr rather than past it, because the bytes now at ptr are
                // new.
                ptr = strstr(ptr, word);
            } while (ptr != null);
        }

        /// <summary>
        /// Removes every byte equal to ch. str is not advanced after a removal, so runs such as
        /// "aab" lose both 'a's. Searching for 0 removes nothing, because the loop stops at the
        /// terminator.
        /// </summary>
        internal unsafe static void RemoveChar(sbyte* str, sbyte ch)
        {
            if (str == null)
            {
                return;
            }
            sbyte current = *str;
            // An empty string is returned unchanged.
            if (current == 0)
            {
                return;
            }
            do
            {
                if (current == ch)
                {
                    sbyte* ptr = str;
                    if (*str != 0)
                    {
                        do
                        {
                            sbyte* next = ptr + 1;
                            *ptr = *next;
                            ptr = next;
                        } while (*ptr != 0);
                    }
                }
                else
                {
                    str += 1;
                }
                current = *str;
            } while (current != 0);
        }

        /// <summary>
        /// Copies from into to up to the end byte or the terminator, and always terminates to. For
        /// "key=val" with end '=', the result is "key", or "key=" when include_end is true.
        /// </summary>
        internal unsafe static void CopyUntil(sbyte* to, sbyte* from, sbyte end, bool include_end)
        {
            if (from == null || to == null)
            {
                return;
            }
            *to = 0;
            sbyte ch = *from;
            // If the first byte is already end, nothing is copied before the optional end byte.
            if (ch != 0 && ch != end)
            {
                do
                {
                    *to = ch;
                    to += 1;
                    from += 1;
                    ch = *from;
                    if (ch == 0)
                    {
                        break;
                    }
                } while (ch != end);
            }
            if (include_end)
            {
                ch = *from;
                // If the copy stopped at the terminator, include_end adds nothing.
                if (ch != 0)
                {
                    *to = ch;
                    to += 1;
                }
            }
            *to = 0;
        }

        /// <summary>
        /// Shifts every byte, including the terminator, one place left. An empty string is left
        /// unchanged.
        /// </summary>
        internal unsafe static void RemoveFirstChar(sbyte* str)
        {
            sbyte* ptr = str;
            if (*str == 0)
            {
                return;
            }
            do
            {
                sbyte* next = ptr + 1;
                *ptr = *next;
                ptr = next;
            } while (*ptr != 0);
        }

        /// <summary>
        /// Replaces every from byte with to, in place.
        /// </summary>
        internal unsafe static void ReplaceChar(sbyte* str, sbyte from, sbyte to)
        {
            if (*str != 0)
            {
                do
                {
                    if (*str == from)
                    {
                        *str = to;
                    }
                    str += 1;
                } while (*str != 0);
            }
        }

        /// <summary>
        /// Replaces each adjacent pair from1, from2 with the single byte to, shortening the string
        /// by one. For example, "x\r\ny" with '\r', '\n' and '\n' becomes "x\ny".
        /// </summary>
        internal unsafe static void ReplacePair(sbyte* str, sbyte from1, sbyte from2, sbyte to)
        {
            if (*str != 0)
            {
                do
                {
                    sbyte* next = str + 1;
                    sbyte ch = *next;
                    // Stops when the next byte is the terminator, so the last byte never starts a
                    // pair.
                    if (ch == 0)
                    {
                        break;
                    }
                    if (*str == from1 && ch == from2)
                    {
                        // Shifting left deletes the from1 byte, then to overwrites the from2 byte
                        // that now sits at str. str is not advanced, so to is checked again with
                        // the following byte.
                        sbyte* ptr = str;
                        if (*str != 0)
                        {
                            do
                            {
                                sbyte* following = ptr + 1;
                                *ptr = *following;
                                ptr = following;
                            } while (*ptr != 0);
                        }
                        *str = to;
                    }
                    else
                    {
                        str = next;
                    }
                } while (*str != 0);
            }
        }

        /// <summary>
        /// Strips leading and trailing spaces, tabs, LF and CR in place and returns the same
        /// pointer.
        /// </summary>
        internal unsafe static sbyte* Trim(sbyte* str)
        {
            sbyte* start = str;
            sbyte ch = *str;
            if (ch != 0)
            {
                while (ch == ' ' || ch == '\t' || ch == '\n' || ch == '\r')
                {
                    start += 1;
                    ch = *start;
                }
                // If any leading whitespace was skipped, the remaining text is copied down by
                // offset bytes.
                if (start != str)
                {
                    long offset = start - str;
                    sbyte* target = str;
                    sbyte moved = *start;
                    while (moved != 0)
                    {
                        *target = moved;
                        target += 1;
                        moved = target[offset];
                    }
                    *target = 0;
                }
            }
            // Finds the end after the shift, because the string may have moved.
            sbyte* last = str;
            while (*last != 0)
            {
                last += 1;
            }
            last -= 1;
            // Walks back over trailing whitespace. An all-whitespace or empty string ends with
            // last one place before str, so last[1] = 0 empties it.
            while (last >= str)
            {
                sbyte tail = *last;
                if (tail != ' ' && tail != '\t' && tail != '\n' && tail != '\r')
                {
                    break;
                }
                last -= 1;
            }
            last[1] = 0;
            return str;
        }

        /// <summary>
        /// True for optional leading spaces or tabs followed by digits, with a '-' allowed only as
        /// the very first byte. "  12" and "-5" pass; " -5", "12 ", "-", "" and "  " fail.
        /// </summary>
        internal unsafe static bool IsInteger(sbyte* str)
        {
            bool result = true;
            uint count = 0u;
            sbyte* end = str;
            while (*end != 0)
            {
                end += 1;
            }
            uint length = (uint)(end - str);
            for (uint i = 0u; i < length; i += 1u)
            {
                sbyte ch = str[i];
                if (ch != ' ' && ch != '\t')
                {
                    break;
                }
                count += 1u;
            }
            // Empty or blank input is marked invalid here, and that result also skips the trailing
            // '-' test below.
            if (count >= length)
            {
                result = false;
            }
            for (uint i = count; i < length; i += 1u)
            {
                sbyte ch = str[i];
                if ((ch < '0' || ch > '9') && (i != 0u || *str != '-'))
                {
                    return false;
                }
                count += 1u;
            }
            // Rejects a lone "-", which passes the digit loop because index 0 allows '-'.
            if (result && str[count - 1u] == '-')
            {
                return false;
            }
            return result;
        }

        /// <summary>
        /// A "0x" or "0X" prefix parses the rest in base 16 with strtol ("0x1F" gives 31); anything
        /// else goes to atoi as decimal.
        /// </summary>
        internal unsafe static int ParseInt(sbyte* str)
        {
            if (*str == '0')
            {
                sbyte second = str[1];
                if (second == 'x' || second == 'X')
                {
                    return strtol(str + 2, null, 16);
                }
            }
            return atoi(str);
        }

        /// <summary>
        /// Same prefix rule as ParseInt; the decimal path uses _atoi64.
        /// </summary>
        internal unsafe static long ParseInt64(sbyte* str)
        {
            if (*str == '0')
            {
                sbyte second = str[1];
                if (second == 'x' || second == 'X')
                {
                    return strtol(str + 2, null, 16);
                }
            }
            return _atoi64(str);
        }

        /// <summary>
        /// "0xFF" gives 255; anything else is parsed in base 10 by strtoul.
        /// </summary>
        internal unsafe static uint ParseUInt(sbyte* str)
        {
            if (*str == '0')
            {
                sbyte second = str[1];
                if (second == 'x' || second == 'X')
                {
                    return strtoul(str + 2, null, 16);
                }
            }
            return strtoul(str, null, 10);
        }

        /// <summary>
        /// Trims, lowercases 'A' to 'Z' and turns backslashes into slashes, in place, then returns
        /// the byte length. " C:\Dir\A.txt " becomes "c:/dir/a.txt" and returns 12.
        /// </summary>
        internal unsafe static uint NormalizePath(sbyte* name)
        {
            Trim(name);
            sbyte* ptr = name;
            if (*name != 0)
            {
                do
                {
                    sbyte ch = *ptr;
                    if (ch >= 'A' && ch <= 'Z')
                    {
                        *ptr = (sbyte)(ch + 32);
                    }
                    ptr += 1;
                } while (*ptr != 0);
            }
            uint length = 0u;
            ptr = name;
            if (*name == 0)
            {
                return length;
            }
            do
            {
                if (*ptr == '\\')
                {
                    *ptr = (sbyte)'/';
                }
                ptr += 1;
                length += 1u;
            } while (*ptr != 0);
            return length;
        }

        internal unsafe static sbyte* AsString(sbyte* str)
        {
            return str;
        }

        /// <summary>
        /// The 8192 passed to strcpy_s is the capacity of the fixed-size destination.
        /// </summary>
        internal unsafe static void CopyToFixedString(NativeArrays.CharArray8192* to, sbyte* from)
        {
            strcpy_s((sbyte*)to, 8192u, from);
        }

        /// <summary>
        /// Builds a node from _Val with NumberMapBuyNode, inserts it, and fills the caller-supplied
        /// result, which is also returned.
        /// </summary>
        internal unsafe static std.NumberMapInsertResult* InsertPair(std.NumberMapTree* self, std.NumberMapInsertResult* result, std.NumberCStringPair* _Val)
        {
            NumberMapInsertNode(self, result, NumberMapBuyNode((std.NumberMapContainer*)self, _Val), false);
            return result;
        }

        /// <summary>
        /// Forwards to the global Module1.strstr. The unqualified strstr calls in this class
        /// resolve to this wrapper.
        /// </summary>
        internal unsafe static sbyte* strstr(sbyte* _Str, sbyte* _SubStr)
        {
            return global::Module1.strstr(_Str, _SubStr);
        }

        internal static void EndTimerPeriod()
        {
            // Ends a 1 ms timer resolution request; each call must match an earlier request for
            // the same period.
            timeEndPeriod(1u);
        }

        internal static uint GetTickTime()
        {
            // Milliseconds as a uint, which wraps after about 49.7 days.
            return timeGetTime();
        }

        /// <summary>
        /// Returns the time minus all paused time. While paused, the value stays frozen at the
        /// moment of the pause. Unsigned subtraction keeps results correct across timeGetTime
        /// wraparound.
        /// </summary>
        internal static uint GetGameTick()
        {
            if (GameTickPaused)
            {
                return LastGameTick - SkipGameTick;
            }
            return timeGetTime() - SkipGameTick;
        }

        internal static void PauseGameTick(bool pause)
        {
            // A call that repeats the current state is ignored, so a second pause cannot overwrite
            // LastGameTick.
            if (GameTickPaused != pause)
            {
                if (pause)
                {
                    LastGameTick = timeGetTime();
                }
                else
                {
                    // Adds this pause's length to the total. Example: paused at 1000 with
                    // SkipGameTick 0 and resumed at 1500 gives 500, so at 2000 GetGameTick returns
                    // 1500.
                    SkipGameTick = timeGetTime() - LastGameTick + SkipGameTick;
                }
                GameTickPaused = pause;
            }
        }

        internal static bool IsGameTickPaused()
        {
            return GameTickPaused;
        }

        /// <summary>
        /// Starts repeat timing for key num: the first repeat waits 500 ms.
        /// </summary>
        internal static void StartAccelerator(int num)
        {
            AcceleratorNum = num;
            AcceleratorLastTick = timeGetTime();
            AcceleratorAccelerate = 500u;
        }

        /// <summary>
        /// Returns true when num is the active key and its delay has passed. Each true result
        /// switches the delay to 40 ms. Started at 0, the key first fires at 500 and then at 540 or
        /// later.
        /// </summary>
        internal static bool CheckAccelerator(int num)
        {
            if (AcceleratorNum != num)
            {
                return false;
            }
            uint now = timeGetTime();
            // Not due yet, so the delay and timestamp stay unchanged.
            if (AcceleratorAccelerate + AcceleratorLastTick > now)
            {
                return false;
            }
            AcceleratorAccelerate = 40u;
            AcceleratorLastTick = timeGetTime();
            return true;
        }

        internal static int GetAcceleratorNum()
        {
            return AcceleratorNum;
        }

        /// <summary>
        /// Expects month 1 to 12. The cases use the zero-based value month - 1, and any month not
        /// listed, including out-of-range values, returns 30.
        /// </summary>
        internal static uint DaysInMonth(ushort year, ushort month)
        {
            switch (month - 1)
            {
                case 0:
                case 2:
                case 4:
                case 6:
                case 7:
                case 9:
                case 11:
                    return 31u;
                case 1:
                    // Gregorian leap rule: 2000 and 2024 give 29, while 1900 gives 28.
                    if (year % 400 == 0 || (year % 4 == 0 && year % 100 != 0))
                    {
                        return 29u;
                    }
                    return 28u;
                default:
                    return 30u;
            }
        }

        internal unsafe static bool IsTemplateVarInvalid(TemplateVar* self)
        {
            // A zero ushort at offset 4 or a zero int at offset 24 makes the variable invalid,
            // whatever its flags.
            if (*(ushort*)((byte*)self + 4) == 0 || *(int*)((byte*)self + 24) == 0)
            {
                return true;
            }
            uint flags = (uint)(*(int*)((byte*)self + 76));
            // Flag bit 2 is the test used by IsTemplateVarRanged. The value at 64 must lie within
            // min (68) and max (72), and min must not exceed max. Min 1, max 10 and value 0 is
            // invalid.
            if ((flags >> 2 & 1u) != 0u)
            {
                int min = *(int*)((byte*)self + 68);
                int max = *(int*)((byte*)self + 72);
                if (min > max)
                {
                    return true;
                }
                int value = *(int*)((byte*)self + 64);
                if (value < min || value > max)
                {
                    return true;
                }
            }
            // When bit 0 is set (the IsTemplateVarRequired test), the variable is valid only if
            // its first int is 1.
            return (flags & 1u) != 0u && *(int*)self != 1;
        }

        internal unsafe static bool IsTemplateVarRequired(TemplateVar* self)
        {
            return (*(uint*)((byte*)self + 76) & 1u) != 0u;
        }

        internal unsafe static bool IsTemplateVarRanged(TemplateVar* self)
        {
            return (*(uint*)((byte*)self + 76) >> 2 & 1u) != 0u;
        }

        internal unsafe static void DestroyWd(std.wd* self)
        {
            eea((std.we*)self);
        }

        /// <summary>
        /// Runs DestroyFileLogger first. The memory is freed only when bit 0 of flags is set, which
        /// allows cleanup of an object that was not heap-allocated.
        /// </summary>
        internal unsafe static void* DeleteFileLogger(FileLogger* self, uint flags)
        {
            DestroyFileLogger(self);
            if ((flags & 1u) != 0u)
            {
                delete((void*)self);
            }
            return (void*)self;
        }

        internal unsafe static void DestroyVarManager(VarManager* self)
        {
        }

        /// <summary>
        /// Zeroes begin, end and capacity, the empty state that DestroyVarList and VarListPushBack
        /// expect.
        /// </summary>
        internal unsafe static std.TemplateVarVector* InitVarList(std.TemplateVarVector* self)
        {
            *(int*)self = 0;
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            return self;
        }

        internal unsafe static void DestroyVarList(std.TemplateVarVector* self)
        {
            if (*(int*)self != 0)
            {
                // Detaches iterators before the buffer is freed; all three slots are then reset,
                // so a second destroy call frees nothing.
                OrphanAll((std._Container_base0*)self);
                delete((void*)(*(int*)self));
            }
            *(int*)self = 0;
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
        }

        internal unsafe static uint VarListCount(std.TemplateVarVector* self)
        {
            // Slots are 4 bytes, so the count is (end - begin) >> 2. Begin 0x1000 and end 0x100C
            // give 3.
            return (uint)(*(int*)((byte*)self + 4) - *(int*)self >> 2);
        }

        internal unsafe static TemplateVar** VarListAt(std.TemplateVarVector* self, uint _Pos)
        {
            // Returns the address of slot _Pos with no bounds check, so _Pos must be below
            // VarListCount.
            return (TemplateVar**)(_Pos * 4u + (uint)(*(int*)self));
        }

        /// <summary>
        /// The list is a begin/end/capacity triple of 4-byte slots. If _Val points into the list,
        /// its index is taken before VarListReserve may regrow it, and the element is read back from
        /// the new buffer. Reading through _Val after a regrow would use freed memory.
        /// </summary>
        internal unsafe static void VarListPushBack(std.TemplateVarVector* self, TemplateVar** _Val)
        {
            uint last = (uint)(*(int*)((byte*)self + 4));
            bool inside = !((uint)_Val >= last) && !((uint)(*(int*)self) > (uint)_Val);
            if (inside)
            {
                int index = (int)((uint)_Val - (uint)(*(int*)self)) >> 2;
                // End equal to capacity means the list is full.
                if ((int)last == *(int*)((byte*)self + 8))
                {
                    VarListReserve(self, 1u);
                }
                TemplateVar** source = (TemplateVar**)(index * 4 + *(int*)self);
                TemplateVar** target = (TemplateVar**)(*(int*)((byte*)self + 4));
                try
                {
                    if (target != null)
                    {
                        *(int*)target = *(int*)source;
                    }
                }
                catch
                {
                    delete((void*)target, (void*)target);
                    throw;
                }
                *(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 4;
            }
            else
            {
                if ((int)last == *(int*)((byte*)self + 8))
                {
                    VarListReserve(self, 1u);
                }
                TemplateVar** target = (TemplateVar**)(*(int*)((byte*)self + 4));
                try
                {
                    if (target != null)
                    {
                        *(int*)target = *(int*)_Val;
                    }
                }
                catch
                {
                    delete((void*)target, (void*)target);
                    throw;
                }
                *(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 4;
            }
        }

        internal unsafe static bool VarListContains(std.TemplateVarVector* self, TemplateVar** _Ptr)
        {
            // Tests the half-open range from begin up to end, so the end address itself is
            // outside.
            return !((uint)_Ptr >= (uint)(*(int*)((byte*)self + 4))) && !((uint)(*(int*)self) > (uint)_Ptr);
        }

        internal unsafe static void TidyVarList(std.TemplateVarVector* self)
        {
            // Performs the same teardown and reset as DestroyVarList.
            if (*(int*)self != 0)
            {
                OrphanAll((std._Container_base0*)self);
                delete((void*)(*(int*)self));
            }
            *(int*)self = 0;
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
        }

        /// <summary>
        /// The slots hold plain pointers, so there is nothing to destroy and the pointed-to objects
        /// are left alone.
        /// </summary>
        internal unsafe static void DestroyVarRange(std.TemplateVarVector* self, TemplateVar** first, TemplateVar** last)
        {
        }

        /// <summary>
        /// Zeroes the same kind of three-slot layout as InitVarList.
        /// </summary>
        internal unsafe static std.wh* InitWh(std.wh* self, std.wf* _Al)
        {
            *(int*)self = 0;
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
            return self;
        }

        internal unsafe static void DestroyWh(std.wh* self)
        {
        }

        internal unsafe static std.wf* AssignWf(std.wf* self)
        {
            return self;
        }
    }
}
