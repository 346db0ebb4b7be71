namespace MyEnumDefine {
}
