/*
 * Converts between a 20-digit decimal passcode and three values: a serial string of six
 * characters, a 20-bit program ID and an 8-bit program version. GeneratePassCode packs the serial
 * as 6-bit characters into the first 36 bits, puts the ID in the next 20 bits and puts the version
 * in the last byte. Encord then reverses the byte order and scrambles the serial half with a bit
 * shuffle, a bit rotation and a byte rotation, all chosen from the unscrambled half.
 * ReverseFromPassCode runs Decode to undo this and unpacks the fields in reverse order.
 */
using System;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 暗号化のクラス
    /// </summary>
    class Encript
    {
        /// <summary>
        /// The constructor only validates the static ShufflePattern table and throws if it is
        /// malformed, so every instance shares the same checked table.
        /// </summary>
        public Encript()
        {
            // ビット列を初期化
            byte[] IndexBitArray = { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };

            // パターン配列のサイズが 8 以外ならエラー
            if (ShufflePattern.Length != 8)
            {
                throw new Exception("Arrey must be 8 items");
            }

            // パターン配列の各文字列にユニークを確認
            for (var i = 0; (i < 8); i++)
            {
                string stringBuffer = ShufflePattern[i];
                // 文字列の文字数が 8 以外ならエラー
                if (stringBuffer.Length != 8)
                {
                    throw new Exception("Length of string must be 8 characters");
                }

                // 指定可能な bit 列 (8bit 0 から開始)
                byte maskBit = 0xFF;
                // 文字列のそれぞれの文字から 指定可能な bit 列 の値を削除
                for (var j = 0; j < 8; j++)
                {
                    char charBuffer = stringBuffer[j];
                    // A digit 8 or 9 overruns IndexBitArray and a non-digit fails int.Parse, so
                    // either throws before the uniqueness check.
                    int indexBuffer = int.Parse(charBuffer.ToString());
                    // Each digit clears its own bit; eight distinct digits clear all eight, while
                    // a repeated digit leaves the bit of a missing digit set.
                    maskBit &= (byte)~IndexBitArray[indexBuffer];
                }
                // 指定可能な bit 列 が 0 以外だと同じ文字が存在していたことになり、
                // 使われていない文字があることになるので、エラー
                if (maskBit != 0)
                {
                    throw new Exception("String must use all 0 to 7 character");
                }
            }
        }

        //--- プロダクトＩＤとプロダクトバージョンからＰＩＮコードを作成する関数群

        //--- 公開関数

        // プロダクトＩＤ、プロダクトバージョンを指定して ＰＩＮコードを取得する関数
        public string GeneratePassCode(string serialString, int programID, int programVersion)
        {
            // 文字列配列を初期化
            byte[] serialStringByArray = new byte[7];

            // シリアルが 6 文字より多い、プロダクトＩＤ、プロダクトバージョンが指定可能範囲外ならエラー
            if(6 < serialString.Length || programID < 0 || programID > 0xFFFFF || programVersion < 0 || programVersion > 0xFF)
            {
                return "";
            }

            // シリアル文字列をバイト配列に変換
            StringToAscii(string.Format("{0:6}", serialString), serialStringByArray);

            // 圧縮の結果のバイトサイズ
            int sizeBuffer = 0;

            // 圧縮用バイト配列を初期化
            byte[] compressBuffer = new byte[10];
            compressBuffer.Initialize();

            // シリアル文字列を圧縮
            CompressAscii(serialStringByArray, compressBuffer, ref sizeBuffer);
            // 圧縮後のサイズが 5 バイト以外ならエラー
            if (sizeBuffer != 5)
            {
                throw new Exception();
            }

            //*** プロダクト ID をシリアル圧縮文字列に統合

            // シリアル文字列の下 4 bit とプロダクト ID の上 4bitが重複するように配置
            compressBuffer[4] = (byte)(compressBuffer[4] << 4 | compressBuffer[4] >> 4);

            // プロダクト ID をシフト
            int longBuffer = programID << 4;

            // プロダクト ID のシフト後の値を 32bit符号無し整数 をバイト配列に変換
            byte[] byteIntArray = new byte[4];
            IntToByte((uint)longBuffer, byteIntArray, 0);

            // 圧縮バイト配列に加算
            for (var i = 0; i < 4; i++)
            {
                // A 20-bit ID shifted by 4 fits in 24 bits, so byte 7 receives zero, and bytes 5
                // and 6 are still zero from compression.
                compressBuffer[4 + i] |= byteIntArray[i];
            }

            // 指定した bit を操作しやすいように bit 回転
            compressBuffer[4] = (byte)(compressBuffer[4] << 4 | compressBuffer[4] >> 4);

            //*** プロダクトバージョンをシリアル圧縮文字列に加算
            // プロダクト Version を格納
            compressBuffer[7] = (byte)programVersion;

            // シリアル圧縮文字列を 十進数文字列に変換
            ulong encodeBinary = 0;
            Encord(compressBuffer, 8, ref encodeBinary);

            // 20 桁の十進数文字列の PIN コードを返却
            return string.Format("{0:D20}", encodeBinary);
        }

        // PIN コードからプロダクトＩＤとプロダクトバージョンとシリアルを取り出す関数
        public bool ReverseFromPassCode(string passCode, ref string serialString, ref int programID, ref int programVersion)
        {
            // 文字列を 64bit 符号無し整数に変換を試行してだめならエラー
            ulong encodeBinary = 0;
            if (!ulong.TryParse(passCode, out encodeBinary))
            {
                return false;
            }

            int compressBufferSizeByte = 0;
            byte[] compressBuffer = new byte[8];

            // 圧縮用バイト配列を初期化
            compressBuffer.Initialize();

            // PIN コードから得た 64bit 符号無し整数 をバイト配列に戻す
            Decode(encodeBinary, compressBuffer, ref compressBufferSizeByte);
            // サイズが 8 バイト以外ならエラー
            if (compressBufferSizeByte != 8)
            {
                throw new Exception();
            }

            //*** プロダクト Version を取り出す

            // 一番下の値はプロダクト Version
            programVersion = compressBuffer[7];

            // 指定した bit を操作しやすいように bit 回転
            compressBuffer[4] = (byte)(compressBuffer[4] << 4 | compressBuffer[4] >> 4);

            // プロダクトＩＤを格納する変数を初期化
            uint productID = 0;

            // プロダクトＩＤの元の値を符号なし整数として取得
            ByteToInt(compressBuffer, 4, ref productID);

            // プロダクトＩＤだけ取り出す
            programID = (int)(productID & 0xFFFFF0) >> 4;

            // 指定した bit を元の状態に戻す
            compressBuffer[4] = (byte)(compressBuffer[4] << 4 | compressBuffer[4] >> 4);

            // シリアル文字列を含んだ bit 列だけ取り出す
            compressBuffer[4] = (byte)(compressBuffer[4] & 0xF0);

            // 圧縮用バイト配列を文字に伸長
            byte[] asciiString = new byte[8];
            // Five bytes give 40 / 6 = 6 characters; bytes 6 and 7 of asciiString stay zero and
            // end the string for AsciiToString.
            DecompressToAscii(compressBuffer, 5, asciiString);

            // 文字列から文字配列に変換
            string serial = "";
            AsciiToString(asciiString, ref serial);
            serialString = serial;

            return true;
        }

        //--- プライベート関数

        private static void StringToAscii(String inStr, byte[] outBuf)
        {
            for (int i = 0; i < inStr.Length; i++) outBuf[i] = (byte)inStr[i];
        }

        /// <summary>
        /// Builds the string from bytes up to the first zero byte, or the whole array if there is
        /// none.
        /// </summary>
        private static void AsciiToString(byte[] inAscii, ref string result)
        {
            result = "";
            int ascLen = CountAsciiLength(inAscii);

            for (int i = 0; i < ascLen; i++)
            {
                result += ((char)inAscii[i]).ToString();
            }
        }

        /// <summary>
        /// Packs zero-terminated ASCII into consecutive 6-bit fields, most significant bit first,
        /// and reports the byte count rounded up.
        /// </summary>
        private static void CompressAscii(byte[] asciiString, byte[] compressBuff, ref int sizeByte)
        {
            ushort[] compressMask = {  0x03FF,
                                        0x81FF,
                                        0xC0FF,
                                        0xE08F,
                                        0xF03F,
                                        0xF81F,
                                        0xFC0F,
                                        0xFE07
                                    };
            int ascLen = CountAsciiLength(asciiString);

            // 扱う文字数 * 6bit / 8bit

            sizeByte = (ascLen * 6 / 8) + ((ascLen * 6) % 8 == 0 ? 0 : 1);
            compressBuff.Initialize();
            int carryLeftPos = 0;
            int carryBytePos = 0;

            // The loop stops at the first zero byte, so the input must contain one, and the buffer
            // must hold one byte more than the packed size because two bytes are written each
            // time.
            for (var j = 0; (asciiString[j] != 0); j++)
            {

                // ASCII 文字列
                byte compress = (byte)((asciiString[j] - 0x20) << 2);

                // 繰り上がり処理
                ushort pointUp = (ushort)(compress << (8 - carryLeftPos));

                // 加算するときのマスク
                ushort buffer1 = (ushort)((compressBuff[carryBytePos] << 8) | compressBuff[carryBytePos + 1]);

                // 加算重複防止マスク
                buffer1 &= compressMask[carryLeftPos];

                buffer1 |= pointUp;

                // バッファに追記
                compressBuff[carryBytePos] = (byte)(buffer1 >> 8);
                compressBuff[carryBytePos + 1] = (byte)(buffer1 & 0xFF);

                // 6 bit 加算したときキャリーを処理
                carryLeftPos += 6;

                // 8 bit 以上でバイト配列の加算位置をずらす
                if (carryLeftPos >= 8)
                {
                    carryBytePos++;
                    carryLeftPos -= 8;
                }
            }
        }

        // バイト配列を ASCII バイト配列に展開
        private static void DecompressToAscii(byte[] compressBuff, int sizeByte, byte[] asciiString)
        {
            // ６birt抽出するとき抽出指定位置
            int extractPosBit = 0;
            // 8 bit 境界座標
            int extractPosByte = 0;
            // 抽出文字数
            var ascLen = sizeByte * 8 / 6;

            // 逆算文字数を経過するまで
            int extractCount = 0;
            for (extractCount = 0; extractCount < ascLen; extractCount++)
            {

                ushort bufferNow = (ushort)((compressBuff[extractPosByte] << 8) | (compressBuff[extractPosByte + 1] & 0xFF));

                // Shifting by 10 minus the bit offset brings the 6 bits at that offset down to
                // bits 0 to 5; for offset 6 the field spans bytes 3 and 4 in a five-byte buffer.
                ushort extractRash = (ushort)(bufferNow >> (10 - extractPosBit));

                ushort extractBuffer = (ushort)(extractRash & 0x003F);

                // Adding 0x20 reverses the subtraction in CompressAscii.
                byte asciiPiece = (byte)(extractBuffer + 0x20);

                asciiString[extractCount] = asciiPiece;

                // 6 bit ごとに抽出していたとき
                extractPosBit += 6;

                // ９ビット目になる場合
                if (extractPosBit >= 8)
                {
                    extractPosByte++;
                    extractPosBit -= 8;
                }
            }

            // 最後にNULLを格納
            compressBuff[extractCount] = 0x00;
        }

        /// <summary>
        /// Scrambles only bytes 4 and up of the reversed copy and keeps bytes 0 to 3 as they are,
        /// because those bytes set the scrambling key and Decode must be able to read it back.
        /// </summary>
        private void Encord(byte[] compressBuff, int sizeByte, ref UInt64 encodeBinary)
        {
            // シフトするバイトを格納
            byte[] compressShift = new byte[255];

            // 呼び出しもとの配列を反転コピー
            for (int i = 0; i < sizeByte; i++)
            {
                compressShift[(sizeByte - i) - 1] = compressBuff[i];
            }

            // 変換後の13位桁目から22位桁目までの10桁を抽出して 
            uint code = 0;
            ByteToInt(compressShift, 0, ref code);

            // 回転とビットシフトをする量を設定
            uint rotate = ((code >> 28) & 0xF) ^ ((code >> 24) & 0xF)
                    ^ ((code >> 20) & 0xF)
                    ^ ((code >> 16) & 0xF)
                    ^ ((code >> 12) & 0xF)
                    ^ ((code >> 8) & 0xF)
                    ^ ((code >> 4) & 0xF)
                    ^ (code & 0xF);

            // バッファから 4 バイト目から (sizeByte - 4) バイトを取り扱う
            for (int i = 0; i < (sizeByte - 4); i++)
            {
                // Each byte's bits are permuted by the pattern chosen by the low three bits of the
                // key.
                BitShaffle(ref compressShift[4 + i], ShufflePattern[rotate & 0x7]);
            }

            // バッファから 4 バイトからバッファの最大ビットまでを (バッファの最大ビット - 4)個取り出し、それを左に ( rotate & 0x7) 回転する。
            for (int k = 0; k < (rotate & 0x7); k++)
            {
                BitRotate(compressShift, 4, sizeByte - 4, true);
            }

            // バッファから 4 バイトからバッファの最大ビットまでを (バッファの最大ビット - 4)個取り出し、それを左に (rotate) バイト回転する。
            for (int k = 0; k < rotate; k++)
            {
                ByteRotate(compressShift, 4, sizeByte - 4, true);
            }

            // 処理したバイト配列を 64 ビット整数型に変換
            ByteToInt(compressShift, 0, ref encodeBinary);
        }

        /// <summary>
        /// Undoes Encord in reverse order: byte rotation right, bit rotation right, the same
        /// shuffle, then byte reversal.
        /// </summary>
        private void Decode(UInt64 encodeBinary, byte[] compressBuff, ref int pSizeByte)
        {
            // PIN コードをバイト配列に変換
            IntToByte(encodeBinary, compressBuff, 0);
            int sizeByte = 8;

            // バイト配列 から 4 バイト目から バイト配列の最大ビット まで を取り出して
            uint code = 0;
            // Bytes 0 to 3 were never scrambled, so this gives the same key Encord used.
            ByteToInt(compressBuff, 0, ref code);

            uint rotate = ((code >> 28) & 0xF) ^ ((code >> 24) & 0xF)
                    ^ ((code >> 20) & 0xF)
                    ^ ((code >> 16) & 0xF)
                    ^ ((code >> 12) & 0xF)
                    ^ ((code >> 8) & 0xF)
                    ^ ((code >> 4) & 0xF)
                    ^ (code & 0xF);

            // バイト配列 から 4 バイト目から バイト配列の最大ビット まで を (バイト配列の最大ビットサイズ - 4) 取り出し
            // それを右に (rotate) バイト分回転
            for (int k = 0; k < rotate; k++)
            {
                ByteRotate(compressBuff, 4, sizeByte - 4, false);
            }

            // バイト配列 から 4 バイト目から バイト配列の最大ビット まで を (バイト配列の最大ビットサイズ - 4) 取り出し
            // それを右に ( rotate & 0x07) 回転
            for (int k = 0; k < (rotate & 0x07); k++)
            {
                BitRotate(compressBuff, 4, sizeByte - 4, false);
            }

            // バイト配列 の 4 バイト目から バイト配列を最大ビット までを 取り出して 
            for (int i = 0; i < (sizeByte - 4); i++)
            {
                // 操作対象の配列の 4 バイト目からをシャッフルパターンでビットを入れ替え
                BitShaffle(ref compressBuff[4 + i], ShufflePattern[rotate & 0x7]);
            }

            // 符号化バイト配列を復元
            for (int i = 0; i < sizeByte / 2; i++)
            {
                byte temp = compressBuff[i];
                compressBuff[i] = compressBuff[sizeByte - i - 1];
                compressBuff[sizeByte - i - 1] = temp;
            }

            pSizeByte = sizeByte;

        }

        /// <summary>
        /// Reads the pattern as four digit pairs and swaps the two bits named by each pair; index 0
        /// is the most significant bit.
        /// </summary>
        private static void BitShaffle(ref byte exchangeByte, string pShiftOrder)
        {
            // byte 分の値を初期化
            byte[] trans = { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };

            for (int i = 0; i < 4; i++)
            {
                // 文字列から文字を取り出し、それを文字列に変換した後、10進文字列を整数型に変換
                byte exchangeAddr = byte.Parse("" + pShiftOrder[i * 2]);
                byte exchangeTarget = byte.Parse("" + pShiftOrder[i * 2 + 1]);


                int isExchangeAddr = (exchangeByte & trans[exchangeAddr]) == 0 ? 0 : 1;
                int isExchangeTarget = (exchangeByte & trans[exchangeTarget]) == 0 ? 0 : 1;

                // The target bit is saved first, because the next step overwrites it before it is
                // copied to the address bit.
                bool tmp = isExchangeTarget != 0;
                // もとのビットが同じビットのビット位置をシャッフル
                if (isExchangeAddr != 0)
                    exchangeByte = (byte)(exchangeByte | trans[exchangeTarget]);
                else
                    exchangeByte = (byte)(exchangeByte & ~trans[exchangeTarget]);

                if (tmp)
                    exchangeByte = (byte)(exchangeByte | trans[exchangeAddr]);
                else
                    exchangeByte = (byte)(exchangeByte & ~trans[exchangeAddr]);
            }
        }

        /// <summary>
        /// Rotates a span of bytes by one bit, with the byte at baseIndex most significant; true
        /// rotates left and false rotates right.
        /// </summary>
        private static void BitRotate(byte[] sourceBuffer, int baseIndex, int byteSize, bool rotOrder)
        {
            bool carryBit = false;

            if (rotOrder)
            {
                // Runs from the last byte toward baseIndex so that each byte's top bit becomes the
                // low bit of the byte before it.
                for (int i = 0; i < byteSize; i++)
                {
                    //フラグを立てているパターン
                    int currentIndex = baseIndex + byteSize - i - 1;
                    bool tmpCarryBit = carryBit;
                    carryBit = (sourceBuffer[currentIndex] & 0x80) != 0 ? true : false;
                    sourceBuffer[currentIndex] = (byte)(sourceBuffer[currentIndex] << 1);

                    if (tmpCarryBit)
                        sourceBuffer[currentIndex] = (byte)(sourceBuffer[currentIndex] | 0x01);
                }

                // The top bit of the first byte wraps into the low bit of the last byte,
                // completing the rotation.
                if (carryBit)
                    sourceBuffer[baseIndex + byteSize - 1] |= 0x01;

            }
            else
            {
                // Runs from baseIndex upward so that each byte's low bit becomes the top bit of
                // the next byte, and the last low bit wraps to the first byte.
                for (int i = 0; i < byteSize; i++)
                {
                    // フラグを立てない実装
                    // 指定ビットで 指定ﾋﾞｯﾄの配列 と filter で and 演算した場合、
                    // filter で立っているビットが配列の演算対象が立っていた場合、1
                    // filter で立っているビットが配列の演算対象が立っていない場合、0
                    // 上記の判定を配列の上位ビットから 再帰的に行う
                    int currentIndex = baseIndex + i;
                    bool tmpCarryBit = carryBit;
                    carryBit = ((sourceBuffer[currentIndex] & 0x01) != 0 ? true : false);
                    sourceBuffer[currentIndex] = (byte)(sourceBuffer[currentIndex] >> 1);

                    if (tmpCarryBit)
                        sourceBuffer[currentIndex] = (byte)(sourceBuffer[currentIndex] | 0x80);
                }

                if (carryBit)
                    sourceBuffer[baseIndex] |= 0x80;
            }
        }

        /// <summary>
        /// Rotates a span by one whole byte: true moves every byte to the lower index with the
        /// first moving to the end, and false does the inverse.
        /// </summary>
        private static void ByteRotate(byte[] sourceBuffer, int baseIndex, int byteSize, bool rotOrder)
        {
            if (rotOrder)
            {
                byte carryByte = sourceBuffer[baseIndex];

                for (int i = 0; i < (byteSize - 1); i++)
                {
                    sourceBuffer[baseIndex + i] = sourceBuffer[baseIndex + i + 1];
                }
                sourceBuffer[baseIndex + byteSize - 1] = carryByte;

            }
            else
            {
                byte carryByte = sourceBuffer[baseIndex + byteSize - 1];

                for (int i = byteSize - 1; 0 < i; i--)
                {
                    sourceBuffer[baseIndex + i] = sourceBuffer[baseIndex + i - 1];
                }
                sourceBuffer[baseIndex] = carryByte;
            }
        }

        /// <summary>
        /// Returns the index of the first zero byte, or the array length when there is none.
        /// </summary>
        private static int CountAsciiLength(byte[] ascBuf)
        {
            int i = 0;
            for (i = 0; i < ascBuf.Length; i++)
            {
                if (ascBuf[i] == 0x00) break;
            }

            return i;
        }

        // シリアル文字数
        private const int LenSerial = 6;

        //型変換関数群
        private static void IntToByte(ushort i, byte[] buf, int bufIndex)
        {
            // 下位 1 バイト保存
            buf[bufIndex] = (byte)(i & 0xFF);
            // 下位 2 バイト目を保存するために 下位へ 1 バイトシフト
            buf[bufIndex + 1] = (byte)((i >> 8) & 0xFF);
        }

        /// <summary>
        /// Writes low byte first, which is the order the matching ByteToInt overload reads.
        /// </summary>
        private static void IntToByte(uint i, byte[] buf, int bufIndex)
        {
            // 下位 1 バイト保存
            buf[bufIndex] = (byte)(i & 0xFF);
            // 下位 2 バイト目を保存するために 下位へ 1 バイトシフト
            buf[bufIndex + 1] = (byte)((i >> 8) & 0xFF);
            // 下位 3 バイト目を保存するために 下位へ 2 バイトシフト
            buf[bufIndex + 2] = (byte)((i >> 16) & 0xFF);
            // 下位 4 バイト目を保存するために 下位へ 3 バイトシフト
            buf[bufIndex + 3] = (byte)((i >> 24) & 0xFF);
        }

        private static void IntToByte(UInt64 i, byte[] buf, int bufIndex)
        {
            // 下位 1 バイト保存
            buf[bufIndex] = (byte)(i & 0xFF);
            // 下位 2 バイト目を保存するために 下位へ 1 バイトシフト
            buf[bufIndex + 1] = (byte)((i >> 8) & 0xFF);
            // 下位 3 バイト目を保存するために 下位へ 2 バイトシフト
            buf[bufIndex + 2] = (byte)((i >> 16) & 0xFF);
            // 下位 4 バイト目を保存するために 下位へ 3 バイトシフト
            buf[bufIndex + 3] = (byte)((i >> 24) & 0xFF);
            // 下位 5 バイト目を保存するために 下位へ 4 バイトシフト
            buf[bufIndex + 4] = (byte)((i >> 32) & 0xFF);
            // 下位 6 バイト目を保存するために 下位へ 5 バイトシフト
            buf[bufIndex + 5] = (byte)((i >> 40) & 0xFF);
            // 下位 7 バイト目を保存するために 下位へ 6 バイトシフト
            buf[bufIndex + 6] = (byte)((i >> 48) & 0xFF);
            // 下位 8 バイト目を保存するために 下位へ 7 バイトシフト
            buf[bufIndex + 7] = (byte)((i >> 56) & 0xFF);
        }

        private static void ByteToInt(byte[] buf, int bufIndex, ref UInt16 i)
        {

            i = (ushort)(buf[bufIndex] | (buf[bufIndex + 1] << 8));
        }

        /// <summary>
        /// Combines four bytes low byte first; Encord, Decode and ReverseFromPassCode all rely on
        /// this order.
        /// </summary>
        private static void ByteToInt(byte[] buf, int bufIndex, ref uint i)
        {
            i =
                        (uint)buf[bufIndex] |
                        (uint)buf[bufIndex + 1] << 8 |
                        (uint)buf[bufIndex + 2] << 16 |
                        (uint)buf[bufIndex + 3] << 24;
        }

        private static void ByteToInt(byte[] buf, int bufIndex, ref UInt64 i)
        {
            i =
                        (ulong)buf[bufIndex] |
                        (ulong)buf[bufIndex + 1] << 8 |
                        (ulong)buf[bufIndex + 2] << 16 |
                        (ulong)buf[bufIndex + 3] << 24 |
                        (ulong)buf[bufIndex + 4] << 32 |
                        (ulong)buf[bufIndex + 5] << 40 |
                        (ulong)buf[bufIndex + 6] << 48 |
                        (ulong)buf[bufIndex + 7] << 56;
        }

        private static void IntToByte(Int16 i, byte[] buf, int bufIndex)
        {
            // 下位 1 バイト保存
            buf[bufIndex] = (byte)(i & 0xFF);
            // 下位 2 バイト目を保存するために 下位へ 1 バイトシフト
            buf[bufIndex + 1] = (byte)((i >> 8) & 0xFF);
        }

        private static void IntToByte(int i, byte[] buf, int bufIndex)
        {
            // 下位 1 バイト保存
            buf[bufIndex] = (byte)(i & 0xFF);
            // 下位 2 バイト目を保存するために 下位へ 1 バイトシフト
            buf[bufIndex + 1] = (byte)((i >> 8) & 0xFF);
            // 下位 3 バイト目を保存するために 下位へ 2 バイトシフト
            buf[bufIndex + 2] = (byte)((i >> 16) & 0xFF);
            // 下位 4 バイト目を保存するために 下位へ 3 バイトシフト
            buf[bufIndex + 3] = (byte)((i >> 24) & 0xFF);
        }

        private static void IntToByte(Int64 i, byte[] buf, int bufIndex)
        {
            // 下位 1 バイト保存
            buf[bufIndex] = (byte)(i & 0xFF);
            // 下位 2 バイト目を保存するために 下位へ 1 バイトシフト
            buf[bufIndex + 1] = (byte)((i >> 8) & 0xFF);
            // 下位 3 バイト目を保存するために 下位へ 2 バイトシフト
            buf[bufIndex + 2] = (byte)((i >> 16) & 0xFF);
            // 下位 4 バイト目を保存するために 下位へ 3 バイトシフト
            buf[bufIndex + 3] = (byte)((i >> 24) & 0xFF);
            // 下位 5 バイト目を保存するために 下位へ 4 バイトシフト
            buf[bufIndex + 4] = (byte)((i >> 32) & 0xFF);
            // 下位 6 バイト目を保存するために 下位へ 5 バイトシフト
            buf[bufIndex + 5] = (byte)((i >> 40) & 0xFF);
            // 下位 7 バイト目を保存するために 下位へ 6 バイトシフト
            buf[bufIndex + 6] = (byte)((i >> 48) & 0xFF);
            // 下位 8 バイト目を保存するために 下位へ 7 バイトシフト
            buf[bufIndex + 7] = (byte)((i >> 56) & 0xFF);
        }

        private static void ByteToInt(byte[] buf, int bufIndex, ref Int16 i)
        {
            i =
                (Int16)(buf[bufIndex] |
                (buf[bufIndex + 1] << 8));
        }

        private static void ByteToInt(byte[] buf, int bufIndex, ref int i)
        {
            i =
                buf[bufIndex] |
                (buf[bufIndex + 1] << 8) |
                (buf[bufIndex + 2] << 16) |
                (buf[bufIndex + 3] << 24);
        }

        private static void ByteToInt(byte[] buf, int bufIndex, ref long i)
        {
            i =
                        (long)buf[bufIndex] |
                        (long)buf[bufIndex + 1] << 8 |
                        (long)buf[bufIndex + 2] << 16 |
                        (long)buf[bufIndex + 3] << 24 |
                        (long)buf[bufIndex + 4] << 32 |
                        (long)buf[bufIndex + 5] << 40 |
                        (long)buf[bufIndex + 6] << 48 |
                        (long)buf[bufIndex + 7] << 56;
        }

        /// <summary>
        /// Must hold eight strings, each a permutation of the digits 0 to 7, or the constructor
        /// throws; Encord and Decode both index it by the key's low three bits, so changing any
        /// entry changes which passcodes decode correctly.
        /// </summary>
        private static string[] ShufflePattern = { //01234567
                                    "14653072",  // 0
                                    "35701264",  // 1
                                    "15364720",  // 2
                                    "03672154",  // 3
                                    "31750624",  // 4
                                    "46705132",  // 5
                                    "15340762",  // 6
                                    "30716425",  // 7
        };
    }
}
