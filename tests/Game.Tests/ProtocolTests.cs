/*
 * Checks the message formats shared by the client and the servers. It covers the JSON envelope
 * sent as LZ4-compressed, AES-encrypted bytes, the LZ4 size-header check, protobuf round trips and
 * the numbering of protocol codes. The last test uses reflection over the protocol assembly to
 * find message types that declare the same code.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using PelveBex.EvilOfDarkness.Compress;
using PelveBex.EvilOfDarkness.Encrypt;
using PelveBex.EvilOfDarkness.ProtoBuffer;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Xunit;

namespace Game.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void RequestGoesTheWirePathAndBack()
        {
            // The five constructor arguments come back as authenticationNumber, characterId,
            // productCode, onceMore and isFreeRequest, in that order.
            var request = new BuyGacha.Request(77ul, 9ul, 1201, true, false);
            var protocol = new ProtocolBase { protocolCode = BuyGacha.ProtocolCode, version = BuyGacha.Version, content = JsonConvert.SerializeObject(request) };
            var plain = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(protocol));

            // The wire path compresses first and encrypts second. Reading reverses it: decrypt,
            // decompress and UTF-8 decode, then deserialize the envelope, then its content string.
            var wire = AESEncrypt.Encrypt(LZ4Compressor.Compress(plain));
            Assert.NotEqual(plain, wire);

            var back = JsonConvert.DeserializeObject<ProtocolBase>(Encoding.UTF8.GetString(LZ4Compressor.Decompress(AESEncrypt.Decrypt(wire))));
            Assert.Equal(eProtocolCode.BuyGacha, back.protocolCode);
            Assert.Equal((short)1, back.version);
            var received = JsonConvert.DeserializeObject<BuyGacha.Request>(back.content);
            Assert.Equal(new object[] { 77ul, 9ul, 1201, true, false },
                new object[] { received.authenticationNumber, received.characterId, received.productCode, received.onceMore, received.isFreeRequest });
        }

        [Fact]
        public void DecompressRejectsASizeHeaderTheDataCannotHold()
        {
            // The first four bytes of the packed data hold the uncompressed size. Overwriting them
            // with int.MaxValue or −1 claims a length the 64-byte payload cannot hold, so
            // Decompress throws ArgumentException.
            var packed = LZ4Compressor.Compress(new byte[64]);
            Array.Copy(BitConverter.GetBytes(int.MaxValue), packed, 4);
            Assert.Throws<ArgumentException>(() => LZ4Compressor.Decompress(packed));
            Array.Copy(BitConverter.GetBytes(-1), packed, 4);
            Assert.Throws<ArgumentException>(() => LZ4Compressor.Decompress(packed));
        }

        [Fact]
        public void ProtobufMessageRoundTripsAndGarbageGivesDefault()
        {
            var request = new CompleteQuest.Request(1ul, 2ul, 3001, 4, 5002, 6);
            var back = ProtobufSerializer.Deserialize<CompleteQuest.Request>(ProtobufSerializer.Serialize(request));
            Assert.Equal(new[] { 3001, 4, 5002, 6 }, new[] { back.titleGeneralTypeCode, back.groupId, back.generalTypeCode, back.conditionCount });
            // Unparseable bytes give null rather than an exception.
            Assert.Null(ProtobufSerializer.Deserialize<CompleteQuest.Request>(new byte[] { 0xFF, 0xFF, 0xFF }));
        }

        [Fact]
        public void ProtocolCodesKeepTheirNumbersAndNeverClash()
        {
            Assert.Equal(5106, (int)eProtocolCode.BuyGacha);
            // Game_BuyGachaReq is an alias with the same value as BuyGacha.
            Assert.Equal(eProtocolCode.BuyGacha, eProtocolCode.Game_BuyGachaReq);
            Assert.Equal(9023, (int)eProtocolCode.CheatSetupQuest);
            Assert.Equal(6207, (int)eProtocolCode.AcceptFriend);

            // Takes top-level types in the protocol namespaces that have a ProtocolCode field of
            // type eProtocolCode. It groups them by that value, keeps only groups with more than
            // one type, and names each group's types in sorted order.
            var codes = typeof(ProtocolBase).Assembly.GetTypes()
                .Where(t => t.Namespace != null && t.Namespace.StartsWith("PelveBex.EvilOfDarkness.Protocol.") && !t.IsNested)
                .Select(t => t.GetField("ProtocolCode"))
                .Where(f => f != null && f.FieldType == typeof(eProtocolCode))
                .GroupBy(f => (eProtocolCode)f.GetValue(null))
                .Where(g => g.Count() > 1)
                .Select(g => string.Join(",", g.Select(f => f.DeclaringType.Name).OrderBy(n => n)))
                .ToArray();
            // Exactly one shared code is expected, between the two season reward types. Any new
            // clash, or the removal of this one, fails the test.
            Assert.Equal(new[] { "RewardOccupationWarSeason,RewardStageOccupationWarSeason" }, codes);
        }
    }
}
