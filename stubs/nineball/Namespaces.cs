// 作者のフレームワーク brarozo.nineball の代役（ゲームがusingするが型を使わない名前空間）。
// 参照先アセンブリの名前空間は型を含まないと見えないため、中身のない型を一つずつ置きます。
namespace brarozo.nineball { internal static class NamespaceDoc { } }
namespace brarozo.nineball.core { internal static class NamespaceDoc { } }
namespace brarozo.nineball.data.chr { internal static class NamespaceDoc { } }
namespace brarozo.nineball.data.cs { internal static class NamespaceDoc { } }
namespace brarozo.nineball.data.parameter { internal static class NamespaceDoc { } }
namespace brarozo.nineball.data.type { internal static class NamespaceDoc { } }
namespace brarozo.nineball.entity.others { internal static class NamespaceDoc { } }
namespace brarozo.nineball.exception { internal static class NamespaceDoc { } }
namespace brarozo.nineball.graphics.image { internal static class NamespaceDoc { } }
namespace brarozo.nineball.state.audio { internal static class NamespaceDoc { } }
namespace brarozo.nineball.state.graphics { internal static class NamespaceDoc { } }
namespace brarozo.nineball.system.device { internal static class NamespaceDoc { } }
namespace brarozo.nineball.system.device.graphics { internal static class NamespaceDoc { } }
namespace brarozo.nineball.util.collection { internal static class NamespaceDoc { } }
namespace brarozo.nineball.util.collision { internal static class NamespaceDoc { } }
namespace brarozo.nineball.util.cs { internal static class NamespaceDoc { } }
namespace brarozo.nineball.util.draw { internal static class NamespaceDoc { } }
namespace brarozo.nineball.util.effect { internal static class NamespaceDoc { } }
namespace brarozo.nineball.util.graph { internal static class NamespaceDoc { } }
namespace brarozo.nineball.util.string_ { internal static class NamespaceDoc { } }
namespace brarozo.nineball.util.Debug.assert { internal static class NamespaceDoc { } }
